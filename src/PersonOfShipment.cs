/*
 * Validates a Connection linking a parent ID to a child ID with FluentValidation rules registered
 * in the constructor and run by IsSatisfiedby. One rule requires a user ID in the security
 * context; the others resolve the parent ID as a Shipment and the child ID as a Person through the
 * injected repository.
 */
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.PDS.Entity;
using Dalsalix.Zalvalor.Entities.PrimaryEntities.PlatformDataService;
using Dalsalix.Zalvalor.Entities.PrimaryEntities.SmartCity;

namespace TagValidators
{
    public  class PersonOfShipment : ITagSpecificValidator<Connection>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public PersonOfShipment(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
          
            // The two-argument Must passes IsLoginUser the Connection and its ChildEntityID;
            // neither is read, and the selector only names the property the failure is reported
            // under.
            RuleFor(model => model.ChildEntityID).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("You are not LoggedIn user");
                             
            RuleFor(model => model).Cascade(CascadeMode.Stop).Must(ParentExist).WithMessage("There is no Person for this parent id(Person-Of-Shipment)");
	
            RuleFor(model => model).Cascade(CascadeMode.Stop).Must(ChildExist).WithMessage("There is no Shipment for this child id(Person-Of-Shipment)");
        }

        /// <summary>
        /// The rule selects the whole Connection, so the "as" cast gets a Connection here.
        /// </summary>
        private bool ParentExist(EntityBase arg1)
        {
            var connection = arg1 as Connection;
            // A null lookup casts to null and fails the rule, while an object of another type
            // would throw InvalidCastException rather than return false.
            return (Shipment)this.validationRepository.GetFullItemById(connection.ParentEntityID, "Shipment", typeof(Shipment)) != null;
        }
        private bool ChildExist(EntityBase arg1)
        {
            var connection = arg1 as Connection;
            return (Person)this.validationRepository.GetFullItemById(connection.ChildEntityID, "Person", typeof(Person)) != null;
        }
        #region Validation Method
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
           return siteToken.GetSecurityContext().UserId != null;
        }
        #endregion
        /// <summary>
        /// IsValid is true only when none of the three rules failed; each failure carries its
        /// WithMessage text.
        /// </summary>
        public override ValidationResult IsSatisfiedby(Connection entity)
        {
            return base.Validate(entity);
        }
    }
}
