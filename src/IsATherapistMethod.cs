/*
 * Tag validator for OfferedMethod entities: the constructor registers one FluentValidation rule
 * behind an exact runtime-type check, and IsSatisfiedby runs it through Validate and returns the
 * collected result.
 */
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.JALLERIO;
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.Infrastructure;

namespace TagValidators
{
    public class IsATherapistMethod : ITagSpecificValidator
    {
        private readonly ISecurityContextProvider siteToken;
        private readonly IValidationRepository validationRepository;
        public IsATherapistMethod(IValidationRepository validationRepository,ISecurityContextProvider siteToken)
        {
            this.siteToken = siteToken;
            this.validationRepository = validationRepository;

            // GetType equality excludes subclasses, so any entity whose type is not exactly
            // OfferedMethod skips the rule and passes.
            When(model => model.GetType() == typeof(OfferedMethod), () =>
            {
                RuleFor(model=>(OfferedMethod)model).Cascade(CascadeMode.Stop).Must(isValidTherapistMethod).WithMessage("Offered method in not valid");
            });
        }

        /// <summary>
        /// Returns true for every argument, so the rule's message is never added.
        /// </summary>
        private bool isValidTherapistMethod(OfferedMethod arg)
        {
            return true;
        }

        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
