/*
 * Validates a Client (organization) before it is saved. The constructor registers independent
 * rules: a logged-in check, a required and length-capped name and identifier, a required street,
 * city and zip, an optional address capped at 256 characters, and two uniqueness checks that query
 * the validation repository. IsSatisfiedby runs all of them through the base validator and returns
 * the combined result, so one call can report several failures.
 */
using System.Linq;
using System.Linq.Expressions;
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;

namespace TagValidators
{
    public class IsValidOrganization : ITagSpecificValidator<Client>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsValidOrganization(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // This rule is attached to a property but ignores its value; it passes only when the
            // security context holds a user id.
            RuleFor(model => model.ClientName)
                .Cascade(CascadeMode.Stop)
                .Must(IsLoginUser).WithMessage("You are not LoggedIn user (IsValidOrganization)");

            RuleFor(model => model.ClientName)
                .Cascade(CascadeMode.Stop)
                .NotNull().NotEmpty().WithMessage("Client name require (IsValidOrganization)");

            // Null fails here too; a 50-character name passes and a 51-character one fails.
            RuleFor(model => model.ClientName)
                .Must((name) => name != null && name.Length <= 50)
                .WithMessage("Client name length should not be greater than 50");

            RuleFor(model => model.Address)
                .Cascade(CascadeMode.Stop)
                .Must(IsValidAddress)
                .WithMessage("Address length should not be greater than 256");

            RuleFor(model => model.Street)
                .Cascade(CascadeMode.Stop)
                .NotNull().NotEmpty().WithMessage("Street is required (IsValidOrganization)");

            RuleFor(model => model.City)
                .Cascade(CascadeMode.Stop)
                .NotNull().NotEmpty().WithMessage("City is required (IsValidOrganization)");

            RuleFor(model => model.Zip)
                .Cascade(CascadeMode.Stop)
                .NotNull().NotEmpty().WithMessage("Zip is required (IsValidOrganization)");

            RuleFor(model => model.ClientIdentifier)
                .Cascade(CascadeMode.Stop)
                .NotNull().NotEmpty().WithMessage("ClientIdentifier require (IsValidOrganization)");

            RuleFor(model => model.ClientIdentifier)
                 .Must((name) => name != null && name.Length <= 50).WithMessage("ClientIdentifier length should not be greater than 50");


            // Both uniqueness rules take the whole Client so they can compare its ItemId with the
            // record found in the repository.
            RuleFor(model => model)
                .Cascade(CascadeMode.Stop)
                .Must(OrganizationNameExist).WithMessage("Organization name already exist.");

            RuleFor(model => model)
                .Cascade(CascadeMode.Stop)
                .Must(OrganizationIdentifierExist).WithMessage("Organization identifier already exist.");
        }

        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            var securityContext = siteToken.GetSecurityContext();
            if (securityContext.UserId != null)
            {
                return true;
            }

            return false;
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Client entity)
        {
            return Validate(entity);
        }

        private bool IsValidAddress(string adress)
        {
            // A null or empty address passes; only values longer than 256 characters fail.
            if(!string.IsNullOrEmpty(adress) && adress.Length > 256)
            {
                return false;
            }

            return true;
        }

        private bool OrganizationNameExist(EntityBase entity)
        {
            var client = entity as Client;
            // The lowercased name is looked up among Client items by the ClientNameMirror
            // property. A null name skips the lookup and passes here, which leaves that failure to
            // the required-name rule.
            var existedClient = client.ClientName == null ? null : (Client)validationRepository.GetFullItemByPropertyName(client.ClientName.ToLower(), "Client", typeof(Client), "ClientNameMirror");

            if (existedClient==null)
            {
                return true;
            }
            // A match with the same ItemId is this client being validated again, so it is not a
            // conflict; a match with any other ItemId fails the rule.
            if (existedClient.ItemId == client.ItemId)
            {
                return true;
            }

            return false;
        }
        private bool OrganizationIdentifierExist(EntityBase entity)
        {
            var client = entity as Client;
            // Follows the same pattern as the name check, using the lowercased identifier and the
            // ClientIdentifierMirror property.
            var existedClient = client.ClientIdentifier == null ? null : (Client)validationRepository.GetFullItemByPropertyName(client.ClientIdentifier.ToLower(), "Client", typeof(Client), "ClientIdentifierMirror");

            if (existedClient == null)
            {
                return true;
            }
            if (existedClient.ItemId == client.ItemId)
            {
                return true;
            }

            return false;
        }

    }
}
