/*
 * Tag validator for Issue entities: one rule, registered in the constructor, runs only when the
 * entity's runtime type is exactly Issue, and IsSatisfiedby returns the Validate result.
 */
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.JALLERIO;
using ObvaRen.Genesis.Framework.Infrastructure;

namespace TagValidators
{
    public class ReportedIssue : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        public ReportedIssue(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;

            When(model => model.GetType() == typeof(Issue), () =>
            {
                RuleFor(model => (Issue)model).Cascade(CascadeMode.Stop).Must(isValidIssue).WithMessage("Issue in not valid");
            });
        }


        /// <summary>
        /// Accepts every Issue, so this rule reports no failure for any entity.
        /// </summary>
        private bool isValidIssue(Issue arg)
        {
            return true;
        }

        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            // Delegates to the base Validate, which evaluates the rule set built in the
            // constructor.
            return Validate(entity);
        }
    }
}
