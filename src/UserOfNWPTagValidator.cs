/*
 * Validates Connection entities: their Tags must be non-empty and include "User-Of-NWP", the
 * parent ID must name an existing NetworkPartner or Customer, and the child ID must name an
 * existing User. The rules are registered once in the constructor and apply only to entities whose
 * runtime type is exactly Connection. IsSatisfiedby returns every failure found.
 */
using System.Linq;
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.BRATEDOR;
using Dalsalix.Ecap.Entities.PrimaryEntities.Security;
using ObvaRen.Genesis.Framework.Infrastructure;

namespace TagValidators
{
    public class UserOfNWPTagValidator : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public UserOfNWPTagValidator(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            When(model => model.GetType() == typeof(Connection), () =>
            {
                // Both tag rules run independently, so null or empty Tags report two failures,
                // while {"X"} passes the length rule but fails the accepted-tag rule.
                RuleFor(model => ((Connection)model).Tags).Cascade(CascadeMode.Stop).Must(BeOfPositiveLength).WithMessage("Must have at least one tag");
                RuleFor(model => ((Connection)model).Tags).Cascade(CascadeMode.Stop).Must(ObligeAccepedTags).WithMessage("Tag must be valid");
                RuleFor(model => ((Connection)model).ParentEntityID).Cascade(CascadeMode.Stop).Must(BeAnExistingNetworkPartnerOrCustomer).WithMessage("NetworkPartner or Customer Must Exist");
                RuleFor(model => ((Connection)model).ChildEntityID).Cascade(CascadeMode.Stop).Must(BeAnExistingUser).WithMessage("Child Must Exist");

            });

        }
        private bool BeAnExistingNetworkPartnerOrCustomer(string companyId)
        {
             // Both lookups run before the OR, so an ID found as a NetworkPartner still triggers
             // the Customer query; either non-null result passes.
             var companyNetworkPartner = (NetworkPartner)validationRepository.GetFullItemById(companyId, "NetworkPartner", typeof(NetworkPartner));
             var companyCustomer = (Customer)validationRepository.GetFullItemById(companyId, "Customer", typeof(Customer));

             return companyNetworkPartner is not null || companyCustomer is not null;
            
        }  
        private bool BeAnExistingUser(string userId)
        {
             var user = (User)validationRepository.GetFullItemById(userId, "User", typeof(User));

             return user is not null;
            
        }

        private bool BeOfPositiveLength(string[] tags)
        {
            return tags != null && tags.Length != 0;
        }
        
        private bool ObligeAccepedTags(string[] tags)
        {
            // The match is exact and case-sensitive, so "user-of-nwp" is rejected; other tags
            // alongside "User-Of-NWP" are allowed.
            return tags != null && tags.Any(t => "User-Of-NWP" == t);
        }


        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
