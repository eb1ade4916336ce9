/*
 * Validates a Tag with two separate FluentValidation rules on Name. One rule needs a logged-in
 * user, and the other needs a non-empty string. Because the rules are separate, a request that
 * fails both reports both messages.
 */
using FluentValidation;
using Microsoft.Extensions.Logging;
using Dalsalix.Ecap.Entities.PrimaryEntities.SLSN;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;


namespace TagValidators
{
    public class IsATag : ITagSpecificValidator<Tag>
    {
    
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;


        public IsATag(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            When(model => model.GetType() == typeof(Tag), () =>
            {
                // The login check hangs off Name but never reads it. A separate RuleFor keeps its
                // result from stopping the format checks below.
                RuleFor(model => model.Name).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("YOU_ARE_NOT_LOGGED_IN");

                RuleFor(p => p.Name).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE");

            });
        }
        /// <summary>
        /// Both arguments are ignored. The result depends only on whether the current security
        /// context carries a UserId.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {

            var securityContext = siteToken.GetSecurityContext();
            if (securityContext.UserId == null)
            {
                return false;
            }

            return true;
           
        }

        /// <summary>
        /// Runs the rules registered in the constructor and returns their combined result.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Tag entity)
        {
            return this.Validate(entity);
        }

    }
}
