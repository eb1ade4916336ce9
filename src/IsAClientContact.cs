/*
 * Checks a Person entity. It requires a logged-in user and non-empty FirstName, LastName,
 * PhoneNumber and Email. Each field has its own rule. IsSatisfiedby runs them through the
 * inherited Validate, and the result lists a failure for each field that is missing.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsAClientContact : ITagSpecificValidator<Person>
    {
        private readonly IValidationRepository _validationRepository;
        private readonly ISecurityContextProvider _siteToken;
        public IsAClientContact(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this._validationRepository = validationRepository;
            _siteToken = siteToken;
            // IsLoginUser ignores the person and ItemId and reads the UserId from the security
            // context.
            RuleFor(model => model.ItemId).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("You are not LoggedIn user (IsAClient)");

            // Stop makes NotNull end this chain for a null name, so NotNull's default message is
            // used. The custom message, which sits on NotEmpty only, appears for an empty string.
            RuleFor(model => model.FirstName).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("first Name require (IsAClient)");

            RuleFor(model => model.LastName).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("Last Name require (IsAClient)");

            RuleFor(model => model.PhoneNumber).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("Phone number require (IsAClient)");

            // The same rule shape applies to Email: a null Email reports NotNull's default
            // message, and an empty one reports the text given here.
            RuleFor(model => model.Email).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("Email Name require (IsAClient)");

        }

        #region Private methods

        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            var securityContext = this._siteToken.GetSecurityContext();
            // The rule succeeds whenever the security context carries a non-null UserId.
            return securityContext.UserId != null;
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Person entity)
        {
            return Validate(entity);
        }
        #endregion Private methods
    }
}
