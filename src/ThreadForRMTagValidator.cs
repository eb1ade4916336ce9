/*
 * Tag validator that applies one rule on ParentEntityID to entities whose runtime type is exactly
 * Connection. Because BeSatisfiedByBusiness returns false for every input, each such Connection
 * fails with "Post Must exist", while other entity types pass.
 */
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;

namespace TagValidators
{
    public class ThreadForRMTagValidator : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public ThreadForRMTagValidator(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            When(model => model.GetType() == typeof(Connection), () =>
            {
                RuleFor(model => ((Connection)model).ParentEntityID).Cascade(CascadeMode.Stop).Must(BeSatisfiedByBusiness).WithMessage("Post Must exist");
            });

        }

        private bool BeSatisfiedByBusiness(EntityBase arg1, string arg2)
        {
            return false;
        }

        /// <summary>
        /// Runs the constructor's rules through Validate; a non-Connection entity yields a result
        /// with no errors.
        /// </summary>
        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        } 
    }
}
