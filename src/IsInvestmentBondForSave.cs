/*
 * Requires an InvestmentBond to have an ItemId that is not null, empty or whitespace, reporting
 * the "BONDS.VALIDATORS.ITEM_ID" message otherwise. The constructor registers this guarded rule,
 * and IsSatisfiedby runs it through FluentValidation's Validate. Entities of any other runtime
 * type produce no errors.
 */
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.CreditWorld;

namespace TagValidators
{
    public class IsInvestmentBondForSave : ITagSpecificValidator
    {
        #region Members

        private readonly ISecurityContextProvider siteToken;
        private readonly IValidationRepository validationRepository;

        #endregion

        #region Constructors

        public IsInvestmentBondForSave(IValidationRepository validationRepository,
            ISecurityContextProvider siteToken)
        {
            this.siteToken = siteToken;
            this.validationRepository = validationRepository;
            When(
                model => model.GetType() == typeof(InvestmentBond),
                () =>
                {
                    // Because the rule selects the ItemId property, HasItemId receives the string
                    // rather than the whole bond. The message is a key string passed through
                    // as-is.
                    RuleFor(model => ((InvestmentBond)model).ItemId).Cascade(CascadeMode.Stop).Must(HasItemId)
                        .WithMessage("BONDS.VALIDATORS.ITEM_ID");
                });
        }

        #endregion

        #region Methods

        private bool HasItemId(string itemId)
        {
            // Whitespace-only ids such as "  " fail as well as null and empty ones.
            return !string.IsNullOrWhiteSpace(itemId);
        }

        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }

        #endregion
    }
}
