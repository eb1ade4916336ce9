/*
 * Validates an EsignatureTemplate through IsSatisfiedby, which runs Validate against the rules
 * registered in the constructor. The conditional block for the exact EsignatureTemplate type adds
 * no rules, so validation returns a result with no failures for any template.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.Arc.ArcEsignature;

namespace TagValidators
{
    public class IsAnEsignatureTemplate : ITagSpecificValidator<EsignatureTemplate>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsAnEsignatureTemplate(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            When(model => model.GetType() == typeof(EsignatureTemplate),
                () =>
                {
                });
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(EsignatureTemplate entity)
        {
            return Validate(entity);
        }

        /// <summary>
        /// True only when the current security context carries a UserId. Both arguments are
        /// ignored.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }
    }
}
