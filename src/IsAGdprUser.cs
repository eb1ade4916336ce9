/*
 * Validates a GdprUser with FluentValidation rules, all registered in the constructor under one
 * exact-type condition. IsSatisfiedby calls Validate, which runs three rule chains: a login check
 * reported under ItemId, a required chain on UserId and an optional chain on UserPnr. It returns
 * the failures as message codes. The login check reads the injected security context when Validate
 * runs, not at construction, so repeated calls on one instance can give different results.
 */
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.Infrastructure;
using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;

namespace TagValidators{
    public class IsAGdprUser : ITagSpecificValidator<GdprUser>
    {     

        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsAGdprUser(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // The condition compares exact runtime types, so an instance of a class derived from
            // GdprUser skips every rule below and validates with no errors.
            When(model => model.GetType() == typeof(GdprUser), () => {
        
                                                RuleFor(model => model.ItemId)
                                                .Cascade(CascadeMode.Stop)
                                                .Must(IsLoginUser).WithMessage("YOU_ARE_NOT_LOGGED_IN");
        
                                                RuleFor(p => p.UserId)
                                                .Cascade(CascadeMode.Stop)             
                                                .Must(ValidatorHelpers.IsValid)
                                                .WithMessage("ERR_MSG_REQUIRED")
                                                .Must(ValidatorHelpers.IsString)
                                                .WithMessage("ERR_MSG_STRING")
                                                .Must(ValidatorHelpers.IsValidGuid)
                                                .WithMessage("ERR_MSG_GUID_STRING");
        
                                                // The trailing When covers both checks in this
                                                // chain, so a null or empty UserPnr produces no
                                                // error and the field is optional.
                                                RuleFor(p => p.UserPnr)
                                                .Cascade(CascadeMode.Stop)             
                                                .Must(ValidatorHelpers.IsString)
                                                .WithMessage("ERR_MSG_STRING")
                                                .Must(ValidatorHelpers.IsLengthMinOne)
                                                .WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                                                .When(p => !string.IsNullOrEmpty(p.UserPnr));
        
                                       }
);
        }

         /// <summary>
         /// The arguments are the entity and its ItemId, and both are ignored. The result is true
         /// only when the current security context has a non-null UserId.
         /// </summary>
         private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }

        public override ValidationResult IsSatisfiedby(GdprUser entity)
        {
            return this.Validate(entity);
        }

    }
}
