/*
 * Validates an InvestmentBond against text-length limits, date ordering, a rating cap and a
 * minimum financing volume. The constructor registers one rule per checked field, all guarded so
 * they run only for objects whose runtime type is exactly InvestmentBond, and IsSatisfiedby runs
 * them via Validate. Text helpers come in two families: the NotNull ones reject null or empty
 * text, and the others accept it. Dates equal to DateTime.MinValue are treated as unset, and the
 * date rules compare against DateTime.Now at the moment of validation.
 */
using FluentValidation;
using Dalsalix.Zalvalor.Entities.PrimaryEntities.LorraNo;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using System;

namespace TagValidators
{
    public class IsAnInvestmentBondTagValidator : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        /// <summary>
        /// The helpers below cast these values to int. MinInvestment is the financing-volume floor,
        /// Five is the maximum rating, and the others are maximum text lengths.
        /// </summary>
        public enum Limit
        {
            Hundred = 100,
            Fifty = 50,
            Five = 5,
            TwoFifty = 250,
            Thirty = 30,
            MinInvestment = 50000
        }
        public IsAnInvestmentBondTagValidator(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            When(model => model.GetType() == typeof(InvestmentBond), () =>
           {
               // CompanyName, Adress and FinancingPurpose are the only mandatory text fields; the
               // remaining text rules let null or empty values through.
               RuleFor(model => ((InvestmentBond)model).CompanyName).Cascade(CascadeMode.Stop).Must(IsNotNullAndMaxLengthHundred).WithMessage("BONDS.VALIDATORS.COMPANY_NAME");
               RuleFor(model => ((InvestmentBond)model).Adress).Cascade(CascadeMode.Stop).Must(IsNotNullAndMaxLengthHundred).WithMessage("BONDS.VALIDATORS.COMPANY_ADDRESS");
               RuleFor(model => ((InvestmentBond)model).Business).Cascade(CascadeMode.Stop).Must(IsMaxLengthTwoFifty).WithMessage("BONDS.VALIDATORS.BUSINESS");
               RuleFor(model => ((InvestmentBond)model).Sales).Cascade(CascadeMode.Stop).Must(IsMaxLengthTwoFifty).WithMessage("BONDS.VALIDATORS.SALES");
               RuleFor(model => ((InvestmentBond)model).Summary).Cascade(CascadeMode.Stop).Must(IsMaxLengthHundred).WithMessage("BONDS.VALIDATORS.SUMMARY");
               RuleFor(model => ((InvestmentBond)model).RegistrationNumber).Cascade(CascadeMode.Stop).Must(IsMaxLengthFifty).WithMessage("BONDS.VALIDATORS.REGISTRATION_NO");
               RuleFor(model => ((InvestmentBond)model).NoOfEmployees).Cascade(CascadeMode.Stop).Must(IsMaxLengthThirty).WithMessage("BONDS.VALIDATORS.NO_OF_EMPLOYEES");
               RuleFor(model => ((InvestmentBond)model).Profit).Cascade(CascadeMode.Stop).Must(IsMaxLengthHundred).WithMessage("BONDS.VALIDATORS.PROFIT");
               RuleFor(model => ((InvestmentBond)model).Various).Cascade(CascadeMode.Stop).Must(IsMaxLengthHundred).WithMessage("BONDS.VALIDATORS.VARIOUS");
               RuleFor(model => ((InvestmentBond)model).BondName).Cascade(CascadeMode.Stop).Must(IsMaxLengthFifty).WithMessage("BONDS.VALIDATORS.BOND_NAME");
               RuleFor(model => ((InvestmentBond)model).EndOfSubscriptionDate).Cascade(CascadeMode.Stop).Must(IsEndOfSubscriptionDateValid).WithMessage("BONDS.VALIDATORS.END_OF_SUBSCRIPTION_DATE");
               // The two indicative-date rules take the whole bond because each one compares two
               // of its dates.
               RuleFor(model => (InvestmentBond)model).Cascade(CascadeMode.Stop).Must(IsIndicativeStartDateValid).WithMessage("BONDS.VALIDATORS.INDICATIVE_START_DATE");
               RuleFor(model => (InvestmentBond)model).Cascade(CascadeMode.Stop).Must(IsIndicativeEndDateValid).WithMessage("BONDS.VALIDATORS.INDICATIVE_END_DATE");
               RuleFor(model => ((InvestmentBond)model).Rating).Cascade(CascadeMode.Stop).Must(IsMaxValueFive).WithMessage("BONDS.VALIDATORS.RATING");
               RuleFor(model => ((InvestmentBond)model).FinancingVolume).Cascade(CascadeMode.Stop).Must(IsFinancingVolumeValid).WithMessage("BONDS.VALIDATORS.FINANCING_VOLUME");
               RuleFor(model => ((InvestmentBond)model).FinancingPurpose).Cascade(CascadeMode.Stop).Must(IsNotNullAndMaxLengthTwoFifty).WithMessage("BONDS.VALIDATORS.FINANCING_PURPOSE");

           });

        }
        /// <summary>
        /// Requires 1 to 100 characters, so null or "" fails, and so does a 101-character name.
        /// </summary>
        private bool IsNotNullAndMaxLengthHundred(string arg)
        {
            return !String.IsNullOrEmpty(arg) && arg.Length <= (int)Limit.Hundred;
        }

        private bool IsNotNullAndMaxLengthThirty(string arg)
        {
            return !String.IsNullOrEmpty(arg) && arg.Length <= (int)Limit.Thirty;
        }

        private bool IsNotNullAndMaxLengthFifty(string arg)
        {
            return !String.IsNullOrEmpty(arg) && arg.Length <= (int)Limit.Fifty;
        }

        private bool IsNotNullAndMaxLengthFive(string arg)
        {
            return !String.IsNullOrEmpty(arg) && arg.Length <= (int)Limit.Five;
        }

        private bool IsNotNullAndMaxLengthTwoFifty(string arg)
        {
            return !String.IsNullOrEmpty(arg) && arg.Length <= (int)Limit.TwoFifty;
        }
        /// <summary>
        /// Optional text: null or empty passes; otherwise the text may have at most 100 characters.
        /// </summary>
        private bool IsMaxLengthHundred(string arg)
        {
            return String.IsNullOrEmpty(arg) || arg.Length <= (int)Limit.Hundred;
        }

        private bool IsMaxLengthThirty(string arg)
        {
            return String.IsNullOrEmpty(arg) || arg.Length <= (int)Limit.Thirty;
        }

        private bool IsMaxLengthFive(string arg)
        {
            return String.IsNullOrEmpty(arg) || arg.Length <= (int)Limit.Five;
        }

        private bool IsMaxLengthFifty(string arg)
        {
            return String.IsNullOrEmpty(arg) || arg.Length <= (int)Limit.Fifty;
        }

        private bool IsMaxLengthTwoFifty(string arg)
        {
            return String.IsNullOrEmpty(arg) || arg.Length <= (int)Limit.TwoFifty;
        }

        /// <summary>
        /// Any rating up to 5 passes, so 5 passes and 6 fails; there is no lower bound.
        /// </summary>
        private bool IsMaxValueFive(int arg)
        {
            return arg <= (int)Limit.Five;
        }

        /// <summary>
        /// Only checked when both IndicativeStartDate and EndOfSubscriptionDate are set; then the
        /// start must be no earlier than now and no earlier than the end of subscription. For
        /// example, a subscription ending in 10 days with a start in 5 days fails, and a start in
        /// 12 days passes. If EndOfSubscriptionDate is unset, the start passes even when it lies in
        /// the past.
        /// </summary>
        private bool IsIndicativeStartDateValid(EntityBase arg)
        {
            var investment = (InvestmentBond)arg;
            bool dateIsValid = true;
            if (investment.IndicativeStartDate != DateTime.MinValue)
            {
                if (investment.EndOfSubscriptionDate != DateTime.MinValue)
                {
                    var currentDate = DateTime.Now;
                    if (investment.IndicativeStartDate < currentDate || investment.IndicativeStartDate < investment.EndOfSubscriptionDate)
                    {
                        dateIsValid = false;
                    }
                }
            }
            return dateIsValid;
        }


        /// <summary>
        /// Unlike the indicative dates, an unset end of subscription fails. A set one must not be
        /// before now, so a value equal to the current instant passes.
        /// </summary>
        private bool IsEndOfSubscriptionDateValid(DateTime dt)
        {
            if (dt != DateTime.MinValue)
            {
                var currentDate = DateTime.Now;
                return dt < currentDate ? false : true;
            }
            return false;
        }

        /// <summary>
        /// Fails only when both indicative dates are set and the end precedes the start; equal
        /// dates pass, and so does a bond with either date unset.
        /// </summary>
        private bool IsIndicativeEndDateValid(EntityBase arg)
        {
            var investment = (InvestmentBond)arg;
            bool dateIsValid = true;
            if (investment.IndicativeEndDate != DateTime.MinValue)
            {
                if (investment.IndicativeStartDate != DateTime.MinValue)
                {
                    if (investment.IndicativeEndDate < investment.IndicativeStartDate)
                    {
                        dateIsValid = false;
                    }
                }
            }
            return dateIsValid;
        }

        /// <summary>
        /// The floor is compared as a double, so 50000 passes and 49999.99 fails.
        /// </summary>
        private bool IsFinancingVolumeValid(double arg)
        {
            return arg >= (int)Limit.MinInvestment;
        }
        /// <summary>
        /// Runs every rule registered in the constructor on the given entity; for an entity that is
        /// not an InvestmentBond, no rule applies and the result has no errors.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(ObvaRen.Genesis.Framework.PDS.Entity.EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
