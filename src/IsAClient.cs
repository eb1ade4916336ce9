/*
 * Checks a ClientPlace entity. It requires a logged-in user plus a non-empty ClientName and
 * Address. The rules run through the inherited Validate when IsSatisfiedby is called.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsAClient : ITagSpecificValidator<ClientPlace>
    {
        private readonly IValidationRepository _validationRepository;
        private readonly ISecurityContextProvider _siteToken;
        public IsAClient(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this._validationRepository = validationRepository;
            _siteToken = siteToken;
            // The login rule is attached to ItemId, but IsLoginUser reads only the security
            // context.
            RuleFor(model => model.ItemId).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("You are not LoggedIn user (IsAClient)");

            // With the Stop cascade, a null ClientName fails at NotNull with its default message,
            // and NotEmpty is skipped. The custom message is attached only to NotEmpty, so it
            // appears only for an empty value.
            RuleFor(model => model.ClientName).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("Client Name require (IsAClient)");

            RuleFor(model => model.Address).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("Client Address require (IsAClient)");

        }

        #region Private methods

        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            var securityContext = this._siteToken.GetSecurityContext();
            // A null UserId in the current security context fails the rule, and any other value
            // passes.
            return securityContext.UserId != null;
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(ClientPlace entity)
        {
            return Validate(entity);
        }
        #endregion Private methods
    }
}
