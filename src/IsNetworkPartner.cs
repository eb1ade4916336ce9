/*
 * Validates a NetworkPartner: the stored NumberOfCustomers and TotalProductionInCHF must match the
 * submitted values, and Name, Description and Logo must be non-null and non-empty. Rules are
 * registered only when the runtime type is exactly NetworkPartner, so other entities pass
 * unchecked. The two figure rules each reload the stored partner through the validation repository
 * by ItemId, one lookup per rule; IsSatisfiedby runs all five rules and returns the combined
 * result.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.SAA;

namespace TagValidators
{
    public class IsNetworkPartner : ITagSpecificValidator
    {
        private readonly ISecurityContextProvider siteToken;
        private readonly IValidationRepository validationRepository;
       
        public IsNetworkPartner(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.siteToken = siteToken;
            this.validationRepository = validationRepository;
            When(model => model.GetType() == typeof(NetworkPartner), () =>
            {
                // Both figure rules reload the stored item by ItemId and compare; if no stored
                // item exists (a new partner), there is nothing to change and the check passes.
                RuleFor(model => ((NetworkPartner)model).NumberOfCustomers).Cascade(CascadeMode.Stop).Must(IsChangeNumberOfCustomer)
                    .WithMessage("Number of customer should not be changed.");

                RuleFor(model => ((NetworkPartner)model).TotalProductionInCHF).Cascade(CascadeMode.Stop).Must(IsChangeTotalProduction)
                    .WithMessage("Total Production should not be changed.");

                RuleFor(model => ((NetworkPartner)model).Name).Cascade(CascadeMode.Stop).Must(IsNetworkPartnerNameValid)
                    .WithMessage("Name should not be Empty");

                RuleFor(model => ((NetworkPartner)model).Description).Cascade(CascadeMode.Stop).Must(IsDescriptionValid)
                    .WithMessage("Description should not be Empty");

                RuleFor(model => ((NetworkPartner)model).Logo).Cascade(CascadeMode.Stop).Must(IsLogoValid)
                    .WithMessage("Logo should not be Empty");
            });
        }

        /// <summary>
        /// Compares doubles with ==, so the submitted value must equal the stored one exactly;
        /// stored 1000.0 with submitted 1000.0000001 fails with the production message.
        /// </summary>
        private bool IsChangeTotalProduction(EntityBase arg1, double arg)
        {
            var entity = arg1 as NetworkPartner;
            var Item=(NetworkPartner)validationRepository.GetFullItemById(entity.ItemId, "NetworkPartner", typeof(NetworkPartner));
            return Item == null || Item.TotalProductionInCHF == arg;
        }

        /// <summary>
        /// Returns true when the figure is unchanged: stored 25 with submitted 25 passes, submitted
        /// 26 fails. The When guard ensures the cast to NetworkPartner succeeds.
        /// </summary>
        private bool IsChangeNumberOfCustomer(EntityBase arg1, int arg)
        {
            var entity = arg1 as NetworkPartner;
            var Item = (NetworkPartner)validationRepository.GetFullItemById(entity.ItemId, "NetworkPartner", typeof(NetworkPartner));
            return Item == null || Item.NumberOfCustomers == arg;
        }

        /// <summary>
        /// Same check as the Description and Name rules below: null or "" fails, while whitespace
        /// such as " " passes because IsNullOrEmpty does not trim.
        /// </summary>
        private bool IsLogoValid(string arg)
        {
            return !string.IsNullOrEmpty(arg);
        }
        
        private bool IsDescriptionValid(string arg)
        {
            return !string.IsNullOrEmpty(arg);
        }

        private bool IsNetworkPartnerNameValid(string arg)
        {
            return !string.IsNullOrEmpty(arg);
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return this.Validate(entity);
        }
    }
}
