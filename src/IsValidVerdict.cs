/*
 * Rejects a Verdict whose VerdictType is null, empty or only whitespace, with the message
 * "PELROMEX.VERDICT.INVALID". The check runs only for entities whose runtime type is exactly
 * Verdict. IsSatisfiedby returns FluentValidation's result, which has no errors for any other
 * type.
 */
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.PELROMEX;

namespace TagValidators
{
    public class IsValidVerdict : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public IsValidVerdict(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            When(model => model.GetType() == typeof(Verdict), () =>
            {
                RuleFor(model => ((Verdict)model).VerdictType).Cascade(CascadeMode.Stop).Must(IsNotEmpty).WithMessage("PELROMEX.VERDICT.INVALID");
            });
        }
        /// <summary>
        /// Example: a VerdictType of "  " fails and "Final" passes, because no list of allowed
        /// values is checked.
        /// </summary>
        private bool IsNotEmpty(string arg) { return !string.IsNullOrWhiteSpace(arg); }
        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
