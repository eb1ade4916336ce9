/*
 * Validates a sales-network business opportunity entity with FluentValidation rules declared in
 * the constructor, and each failure carries an error-message key such as ERR_MSG_REQUIRED instead
 * of text. Required fields are checked every time. Optional fields sit inside When blocks, so they
 * are checked only when present. Every rule chain uses CascadeMode.Stop, so each property reports
 * at most one failure. Callers validate through IsSatisfiedby, which hands the entity to the base
 * Validate with the rules registered at construction.
 */
using FluentValidation;
using Newtonsoft.Json;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;


namespace TagValidators
{
    using SalesNetwork = Dalsalix.Ecap.Entities.PrimaryEntities.SLSN;
    using FluentValidation;

    public class IsABusinessOppurtunity : ITagSpecificValidator<SalesNetwork.SnBusinessOppurtunity>
    {

        private readonly IValidationRepository validationRepository;
        /// <summary>
        /// Security context source, read only by IsLoginUser to see whether a user id is present.
        /// </summary>
        private readonly ISecurityContextProvider siteToken;
        public IsABusinessOppurtunity(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // Exact runtime type comparison: an instance of a subclass of SnBusinessOppurtunity
            // fails this test, so none of the nested rules run for it and it validates with no
            // errors.
            When(model => model.GetType() == typeof(SalesNetwork.SnBusinessOppurtunity), () =>
            {
                // With CascadeMode.Stop, an empty name yields only ERR_MSG_REQUIRED, and the
                // length limit is checked only after IsValid passes; a 120-character name yields
                // ERR_MSG_MAX_LENGTH_ONE_HUNDRED.
                RuleFor(p => p.BusinessOpportunityName)
                 .Cascade(CascadeMode.Stop)
                 .Must(ValidatorHelpers.IsValid)
                  .WithMessage("ERR_MSG_REQUIRED")
                 .Must(ValidatorHelpers.IsLengthMaxHundred)
                 .WithMessage("ERR_MSG_MAX_LENGTH_ONE_HUNDRED");

                //customer id, name, image
                RuleFor(p => p.SelectedCustomerId)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid)
                 .WithMessage("ERR_MSG_REQUIRED")
                 .Must(ValidatorHelpers.IsValidGuid)
                .WithMessage("ERR_MSG_INVALID_ID");

                RuleFor(p => p.SelectedCustomerName)
                 .Cascade(CascadeMode.Stop)
                 .Must(ValidatorHelpers.IsValid)
                  .WithMessage("ERR_MSG_REQUIRED");

                // The profile image is optional: null or empty skips both checks. Any non-empty
                // value must pass IsString and then IsValidSiteUrl, and failures report
                // ERR_MSG_STRING or ERR_MSG_SITE_URL in that order.
                When(p => !string.IsNullOrEmpty(p.SelectedCustomerProfileImage), () =>
                {
                    RuleFor(p => p.SelectedCustomerProfileImage)
                         .Cascade(CascadeMode.Stop)
                         .Must(ValidatorHelpers.IsString)
                          .WithMessage("ERR_MSG_STRING")
                         .Must(ValidatorHelpers.IsValidSiteUrl)
                         .WithMessage("ERR_MSG_SITE_URL");
                });

                RuleFor(p => p.CatagoryName)
                 .Cascade(CascadeMode.Stop)
                 .Must(ValidatorHelpers.IsValid)
                  .WithMessage("ERR_MSG_REQUIRED");

                // An absent sub-category is accepted, and a present one must pass IsValid; the
                // same pattern applies to PartnerName and ProductName below.
                When(p => !string.IsNullOrEmpty(p.SubCatagoryName), () =>
                {
                    RuleFor(p => p.SubCatagoryName)
                         .Cascade(CascadeMode.Stop)
                         .Must(ValidatorHelpers.IsValid)
                          .WithMessage("ERR_MSG_REQUIRED");
                });

                When(p => !string.IsNullOrEmpty(p.PartnerName), () =>
                {
                    RuleFor(p => p.PartnerName)
                         .Cascade(CascadeMode.Stop)
                         .Must(ValidatorHelpers.IsValid)
                          .WithMessage("ERR_MSG_REQUIRED");
                });

                When(p => !string.IsNullOrEmpty(p.ProductName), () =>
                {
                    RuleFor(p => p.ProductName)
                         .Cascade(CascadeMode.Stop)
                         .Must(ValidatorHelpers.IsValid)
                          .WithMessage("ERR_MSG_REQUIRED");
                });

                // Unit is nullable, so a null Unit is accepted. A value is checked by
                // IsValidPositiveInt, and a failure reports the key ERR_MSG_NEGETIVE_INT.
                When(p => p.Unit.HasValue, () =>
                {
                    RuleFor(p => p.Unit)
                         .Cascade(CascadeMode.Stop)
                         .Must(ValidatorHelpers.IsValidPositiveInt)
                         .WithMessage("ERR_MSG_NEGETIVE_INT");
                });

                // Currency and Frequency have no presence guard, so IsString runs on every entity
                // whatever these properties hold.
                RuleFor(p => p.Currency)
                 .Cascade(CascadeMode.Stop)
                 .Must(ValidatorHelpers.IsString)
                  .WithMessage("ERR_MSG_STRING");

                RuleFor(p => p.Frequency)
                 .Cascade(CascadeMode.Stop)
                 .Must(ValidatorHelpers.IsString)
                  .WithMessage("ERR_MSG_STRING");

                // The expiry date is required and must then pass IsValidDateTime; a missing date
                // reports ERR_MSG_REQUIRED alone, never ERR_MSG_INVALID_DATE.
                RuleFor(p => p.ExpiringDate)
                 .Cascade(CascadeMode.Stop)
                 .Must(ValidatorHelpers.IsValid)
                  .WithMessage("ERR_MSG_REQUIRED")
                  .Must(ValidatorHelpers.IsValidDateTime)
                  .WithMessage("ERR_MSG_INVALID_DATE");

                RuleFor(p => p.SalesStage)
                 .Cascade(CascadeMode.Stop)
                 .Must(ValidatorHelpers.IsValid)
                 .WithMessage("ERR_MSG_REQUIRED")
                 .Must(ValidatorHelpers.IsString)
                  .WithMessage("ERR_MSG_STRING");

                // Same two-step rule as the customer id: presence first, then the GUID format
                // check, which yields ERR_MSG_INVALID_ID.
                RuleFor(p => p.AsignedAdvisorId)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid)
                .WithMessage("ERR_MSG_REQUIRED")
                   .Must(ValidatorHelpers.IsValidGuid)
                .WithMessage("ERR_MSG_INVALID_ID");

                RuleFor(p => p.AsignedAdvisorName)
                 .Cascade(CascadeMode.Stop)
                 .Must(ValidatorHelpers.IsValid)
                  .WithMessage("ERR_MSG_REQUIRED");

                // The guard tests only for null, so an empty TeamOfAdvisors collection still goes
                // through IsValidArray and IsValidStringArray.
                When(p => p.TeamOfAdvisors != null, () =>
                {
                    RuleFor(p => p.TeamOfAdvisors)
                         .Cascade(CascadeMode.Stop)
                         .Must(ValidatorHelpers.IsValidArray)
                         .WithMessage("ERR_MSG_ARRAY")
                        .Must(ValidatorHelpers.IsValidStringArray)
                        .WithMessage("ERR_MSG_STRING_ARRAY");
                });


                // A present description must be a string of at most 300 characters. The string
                // check runs first, so a non-string never reports the length error.
                When(p => !string.IsNullOrEmpty(p.Description), () =>
                {
                    RuleFor(p => p.Description)
                         .Cascade(CascadeMode.Stop)
                         .Must(ValidatorHelpers.IsString)
                         .WithMessage("ERR_MSG_STRING")
                          .Must(ValidatorHelpers.IsLengthMaxThreeHundred)
                          .WithMessage("ERR_MSG_MAX_LENGTH_THREE_HUNDRED");
                });

                When(p => p.OpportunityTag != null, () =>
                {
                    RuleFor(p => p.OpportunityTag)
                         .Cascade(CascadeMode.Stop)
                         .Must(ValidatorHelpers.IsValidArray)
                         .WithMessage("ERR_MSG_ARRAY")
                        .Must(ValidatorHelpers.IsValidStringArray)
                        .WithMessage("ERR_MSG_STRING_ARRAY");
                });

                // FileIds follows the same null-only guard and array-then-string-array checks as
                // TeamOfAdvisors and OpportunityTag.
                When(p => p.FileIds != null, () =>
                {
                    RuleFor(p => p.FileIds)
                         .Cascade(CascadeMode.Stop)
                         .Must(ValidatorHelpers.IsValidArray)
                         .WithMessage("ERR_MSG_ARRAY")
                        .Must(ValidatorHelpers.IsValidStringArray)
                        .WithMessage("ERR_MSG_STRING_ARRAY");
                });

                // BruttoBody is checked for every entity: first IsValidDouble, then
                // IsPositiveValue. A value failing the double check never reports
                // ERR_MSG_POSITIVE_NUMBER.
                RuleFor(p => p.BruttoBody)
                  .Cascade(CascadeMode.Stop)
                  .Must(ValidatorHelpers.IsValidDouble)
                    .WithMessage("ERR_MSG_DOUBLE")
                    .Must(ValidatorHelpers.IsPositiveValue)
                    .WithMessage("ERR_MSG_POSITIVE_NUMBER");

            });

        }




        /// <summary>
        /// Returns true when the current security context carries a non-null UserId; both
        /// parameters are ignored.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            if (this.siteToken.GetSecurityContext().UserId != null) return true;
            return false;
        }

        /// <summary>
        /// Entry point for callers: it runs the rules registered in the constructor through
        /// base.Validate and returns that result unchanged.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(SalesNetwork.SnBusinessOppurtunity entity)
        {
            return base.Validate(entity);
        }
    }
}
