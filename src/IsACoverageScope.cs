/*
 * Validates a CoverageScope: it requires a logged-in user, meaning the security context has a
 * UserId, and a present, non-empty string Name. The rules are registered once in the constructor,
 * and IsSatisfiedby runs them.
 */
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;

namespace TagValidators
{
    public class IsACoverageScope : ITagSpecificValidator<CoverageScope>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsACoverageScope(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // The exact type check means that instances of types derived from CoverageScope skip
            // both rules.
            When((model) => model.GetType() == typeof(CoverageScope), () =>
            {

                // The login check is attached to Name only as a place to hang it. Stop applies
                // only within this one-check chain, not across the separate Name chain below.
                RuleFor(model => model.Name).Cascade(CascadeMode.Stop)
                                            .Must(IsLoginUser).WithMessage("YOU_ARE_NOT_LOGGED_IN");


                RuleFor(p => p.Name).Cascade(CascadeMode.Stop)
                                    .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE");

            });

        }

        /// <summary>
        /// Both arguments are ignored, so the result depends only on whether the current security
        /// context has a non-null UserId.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return this.siteToken.GetSecurityContext().UserId != null;
        }

        public override ValidationResult IsSatisfiedby(CoverageScope entity)
        {
            return Validate(entity);
        }




    }


}
