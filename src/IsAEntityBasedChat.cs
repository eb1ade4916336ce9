/*
 * Validates an EntityBasedChat entity with FluentValidation rules registered in the constructor.
 * IsSatisfiedby runs those rules through Validate and returns the ValidationResult. All four
 * properties covered are required, and each is checked in a stop-at-first-failure chain, so each
 * property reports at most one message key. The security context provider is kept for IsLoginUser.
 */
using FluentValidation;
using FluentValidation.Results;
using Newtonsoft.Json;
using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsAEntityBasedChat : ITagSpecificValidator<EntityBasedChat>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public IsAEntityBasedChat(IValidationRepository validationRepository, ISecurityContextProvider siteToken) 
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // Exact runtime type comparison: an instance of a class derived from EntityBasedChat
            // skips every rule below.
            When(model => model.GetType() == typeof(EntityBasedChat), () =>
            {
                RuleFor(p => p.TopicName)
                       .Cascade(CascadeMode.Stop)
                       .Must(ValidatorHelpers.IsValid)
                       .WithMessage("ERR_MSG_REQUIRED")
                       .Must(ValidatorHelpers.IsLengthMinOne)
                       .WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                       .Must(ValidatorHelpers.IsLengthMaxFiveHundred)
                       .WithMessage("ERR_MSG_MAX_LENGTH_FIVE_HUNDRED");

                RuleFor(p => p.TopicEntityName)
                       .Cascade(CascadeMode.Stop)
                       .Must(ValidatorHelpers.IsValid)
                       .WithMessage("ERR_MSG_REQUIRED")
                       .Must(ValidatorHelpers.IsLengthMinOne)
                       .WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                       .Must(ValidatorHelpers.IsLengthMaxTwoFifty)
                       .WithMessage("ERR_MSG_MAX_LENGTH_TWO_FIFTY");
                                       
                // TopicId must pass IsValid before IsValidGuid is tried, so a missing id yields
                // ERR_MSG_REQUIRED rather than the id-format message.
                RuleFor(p => p.TopicId)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid)
                    .WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsValidGuid)
                    .WithMessage("ERR_MSG_INVALID_PROPOSED_USERID");
                
                 // Recipients is checked in three steps: IsValid, then IsValidArray, then
                 // IsValidGuidArray. A value that fails the array check reports ERR_MSG_ARRAY and
                 // never reaches the element check.
                 RuleFor(p => p.Recipients)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid)
                    .WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsValidArray)
                    .WithMessage("ERR_MSG_ARRAY")
                    .Must(ValidatorHelpers.IsValidGuidArray)
                    .WithMessage("ERR_MSG_STRING_ARRAY");
            });
        }

        /// <summary>
        /// Returns true when the current security context has a non-null UserId. Neither argument
        /// is read.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null ? true : false;
        }

        /// <summary>
        /// Runs every registered rule against the entity and returns all failures in one result.
        /// </summary>
        public override ValidationResult IsSatisfiedby(EntityBasedChat entity)
        {
            return this.Validate(entity);
        }
    }
}
