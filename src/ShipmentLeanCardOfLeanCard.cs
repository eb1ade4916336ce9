/*
 * Validates a Connection between a LeanCard, named by its parent ID, and a ShipmentLeanCard, named
 * by its child ID. Rules built in the constructor check for a logged-in user and then look each ID
 * up through the injected repository; IsSatisfiedby runs them through the base Validate.
 */
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.PDS.Entity;
using Dalsalix.Zalvalor.Entities.PrimaryEntities.SmartCity;

namespace TagValidators
{
    public  class ShipmentLeanCardOfLeanCard : ITagSpecificValidator<Connection>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public ShipmentLeanCardOfLeanCard(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
          
            // The user check is attached to ChildEntityID only so the rule has a property to
            // report under; its predicate never reads that value.
            RuleFor(model => model.ChildEntityID).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("You are not LoggedIn user");
                             
            RuleFor(model => model).Cascade(CascadeMode.Stop).Must(ParentExist).WithMessage("There is no ShipmentLeanCard for this parent id(ShipmentLeanCard-Of-LeanCard)");
	
            RuleFor(model => model).Cascade(CascadeMode.Stop).Must(ChildExist).WithMessage("There is no LeanCard for this child id((ShipmentLeanCard-Of-LeanCard)");
        }

        /// <summary>
        /// The child ID is looked up under the "ShipmentLeanCard" entity name. The rule passes the
        /// whole Connection.
        /// </summary>
        private bool ChildExist(EntityBase arg1)
        {
            var connection = arg1 as Connection;
            return (ShipmentLeanCard)this.validationRepository.GetFullItemById(connection.ChildEntityID, "ShipmentLeanCard", typeof(ShipmentLeanCard)) != null;
        }
        private bool ParentExist(EntityBase arg1)
        {
            var connection = arg1 as Connection;
            // The parent ID is resolved as a LeanCard; an unknown ID gives null and the rule
            // fails.
            return (LeanCard)this.validationRepository.GetFullItemById(connection.ParentEntityID, "LeanCard", typeof(LeanCard)) != null;
        }
        #region Validation Method
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
           return siteToken.GetSecurityContext().UserId != null;
        }
        #endregion
        /// <summary>
        /// Each call validates afresh against the current security context and repository contents,
        /// so results can differ between calls for the same Connection.
        /// </summary>
        public override ValidationResult IsSatisfiedby(Connection entity)
        {
            return base.Validate(entity);
        }
    }
}
