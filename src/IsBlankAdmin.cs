/*
 * Registers a single rule for Person entities that always passes. IsSatisfiedby runs it through
 * FluentValidation's Validate, so the result has no errors for people or for any other entity
 * type.
 */
using FluentValidation;
using FluentValidation.Results;
using Newtonsoft.Json;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService;
using System.Net.Mail;

namespace TagValidators
{
    public class IsBlankAdmin : ITagSpecificValidator
    {
        #region Members

        private readonly ISecurityContextProvider siteToken;
        private readonly IValidationRepository validationRepository;

        #endregion

        #region Constructors

        public IsBlankAdmin(IValidationRepository validationRepository,
            ISecurityContextProvider siteToken)
        {
            this.siteToken = siteToken;
            this.validationRepository = validationRepository;
            // The guard compares exact runtime types, so subclasses of Person skip the rule
            // entirely.
            When(
                model => model.GetType() == typeof(Person),
                () =>
                {
                    // The "Is not admin" message would appear only if FakeTrue returned false,
                    // which it never does for any input.
                    RuleFor(model => (Person)model).Cascade(CascadeMode.Stop)
                        .Must(FakeTrue)
                        .WithMessage("Is not admin");
                });
        }

        #endregion

        #region Methods

        private bool FakeTrue(EntityBase entity)
        {
            return true;
        }


        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }

        #endregion
    }
}
