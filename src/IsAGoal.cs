/*
 * Validates a Goals entity with FluentValidation rules, all registered in the constructor and
 * gated on the runtime type being exactly Goals. IsSatisfiedby calls Validate and returns the
 * failures as message codes. Each chain uses CascadeMode.Stop, so a property reports at most one
 * failure. Title, PersonId and GoalsCategory are always checked. Age, Year, Description, GoalValue
 * and ModifierName are checked only when they hold a value. A login check reads the injected
 * security context when validation runs and reports its failure under ItemId.
 */
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.Infrastructure;
using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;

namespace TagValidators{
    public class IsAGoal : ITagSpecificValidator<Goals>
    {     

        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsAGoal(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // Because this is an exact type comparison, an instance of a class derived from Goals
            // skips every rule and validates with no errors.
            When(model => model.GetType() == typeof(Goals), () => {
                
                                                RuleFor(model => model.ItemId)
                                                .Cascade(CascadeMode.Stop)
                                                .Must(IsLoginUser).WithMessage("YOU_ARE_NOT_LOGGED_IN");
        
        
                                                // The checks run in order and stop at the first
                                                // failure. For example, a value rejected by the
                                                // required check yields only ERR_MSG_REQUIRED, and
                                                // the string and length checks never run.
                                                RuleFor(p => p.Title)
                                                .Cascade(CascadeMode.Stop)             
                                                .Must(ValidatorHelpers.IsValid)
                                                .WithMessage("ERR_MSG_REQUIRED")
                                                .Must(ValidatorHelpers.IsString)
                                                .WithMessage("ERR_MSG_STRING")
                                                .Must(ValidatorHelpers.IsLengthMinOne)
                                                .WithMessage("ERR_MSG_MIN_LENGTH_ONE");
        
                                                RuleFor(p => p.PersonId)
                                                .Cascade(CascadeMode.Stop)             
                                                .Must(ValidatorHelpers.IsValid)
                                                .WithMessage("ERR_MSG_REQUIRED")
                                                .Must(ValidatorHelpers.IsString)
                                                .WithMessage("ERR_MSG_STRING")
                                                .Must(ValidatorHelpers.IsValidGuid)
                                                .WithMessage("ERR_MSG_GUID_ARRAY");
        
                                                // A NaN Age skips both checks. Any other value goes
                                                // to the int check first and reaches the positive
                                                // check only if that passes.
                                                RuleFor(p => p.Age)
                                                .Cascade(CascadeMode.Stop)             
                                                .Must(ValidatorHelpers.IsValidInt)
                                                .WithMessage("ERR_MSG_INT")
                                                .Must(ValidatorHelpers.IsPositiveIntValue)
                                                .WithMessage("ERR_MSG_POSITIVE_NUMBER")
                                                .When(p => !double.IsNaN(p.Age));
        
                                                // Year follows the same pattern as Age, with NaN
                                                // meaning the value was not supplied.
                                                RuleFor(p => p.Year)
                                                .Cascade(CascadeMode.Stop)             
                                                .Must(ValidatorHelpers.IsValidInt)
                                                .WithMessage("ERR_MSG_INT")
                                                .Must(ValidatorHelpers.IsPositiveIntValue)
                                                .WithMessage("ERR_MSG_POSITIVE_NUMBER")
                                                .When(p => !double.IsNaN(p.Year));
        
                                                // A null or empty Description skips all three
                                                // checks. For a non-empty value such as "ab", the
                                                // string check runs first, then the minimum-length
                                                // check. If that check rejects the value,
                                                // ERR_MSG_MIN_LENGTH_THREE is the only message,
                                                // because Stop prevents the maximum-length check
                                                // from running.
                                                RuleFor(p => p.Description)
                                                .Cascade(CascadeMode.Stop)             
                                                .Must(ValidatorHelpers.IsString)
                                                .WithMessage("ERR_MSG_STRING")
                                                .Must(ValidatorHelpers.IsLengthMinThree)
                                                .WithMessage("ERR_MSG_MIN_LENGTH_THREE")
                                                .Must(ValidatorHelpers.IsLengthMaxTwoFifty)
                                                .WithMessage("ERR_MSG_MAX_LENGTH_TWO_FIFTY")
                                                .When(p => !string.IsNullOrEmpty(p.Description));
        
                                                // HasValue is tested before .Value, so a null
                                                // GoalValue short-circuits the condition instead of
                                                // reading .Value. Both null and NaN skip the chain.
                                                RuleFor(p => p.GoalValue)
                                                .Cascade(CascadeMode.Stop)             
                                                .Must(ValidatorHelpers.IsValidDouble)
                                                .WithMessage("ERR_MSG_DOUBLE")
                                                .Must(ValidatorHelpers.IsPositiveValue)
                                                .WithMessage("ERR_MSG_POSITIVE_NUMBER")
                                                .When(p => p.GoalValue.HasValue && !double.IsNaN(p.GoalValue.Value));
        
                                                // GoalsCategory only has the required check, so it
                                                // can produce at most ERR_MSG_REQUIRED.
                                                RuleFor(p => p.GoalsCategory)
                                                .Cascade(CascadeMode.Stop)             
                                                .Must(ValidatorHelpers.IsValid)
                                                .WithMessage("ERR_MSG_REQUIRED");
        
                                                // ModifierName is optional: when null or empty, the
                                                // trailing When skips both checks.
                                                RuleFor(p => p.ModifierName)
                                                .Cascade(CascadeMode.Stop)             
                                                .Must(ValidatorHelpers.IsString)
                                                .WithMessage("ERR_MSG_STRING")
                                                .Must(ValidatorHelpers.IsLengthMinOne)
                                                .WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                                                .When(p => !string.IsNullOrEmpty(p.ModifierName));
        
        
                                       }
);
        }

         /// <summary>
         /// The arguments are the entity and its ItemId, and both are ignored. The result is true
         /// only when the current security context has a non-null UserId, which is read on each
         /// call.
         /// </summary>
         private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }

        /// <summary>
        /// Entry point for callers. It runs every rule registered in the constructor against the
        /// entity and returns the result unchanged.
        /// </summary>
        public override ValidationResult IsSatisfiedby(Goals entity)
        {
            return this.Validate(entity);
        }

    }
}
