/*
 * Checks a Connection that links a Shipment parent to a ShipmentLeanCard child. The constructor
 * registers three independent rules, and IsSatisfiedby runs them: a user must be signed in,
 * ParentEntityID must resolve to a Shipment, and ChildEntityID must resolve to a ShipmentLeanCard.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
	public class ShipmentLeanCardOfShipment : ITagSpecificValidator<Connection>
	{
		private readonly IValidationRepository validationRepository;
		private readonly ISecurityContextProvider siteToken;
		/// <summary>
		/// ParentEntity Name:Shipment
		/// ChildEntity Name:ShipmentLeanCard
		/// </summary>
		public ShipmentLeanCardOfShipment(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
		{
			this.validationRepository = validationRepository;
			this.siteToken = siteToken;

			// Stop cascade only acts inside this chain, which holds one check, so a failed login
			// check does not skip the two lookups below.
			RuleFor(model => model.ChildEntityID)
			.Cascade(CascadeMode.Stop)
			.Must(IsLoginUser).WithMessage("You are not LoggedIn user");

			RuleFor(model => model)
			.Cascade(CascadeMode.Stop)
			.Must(ParentExist).WithMessage("There is no ShipmentLeanCard for this parent id(ShipmentLeanCard-Of-Shipment)");

			RuleFor(model => model)
			.Cascade(CascadeMode.Stop)
			.Must(ChildExist).WithMessage("There is no Shipment for this child id((ShipmentLeanCard-Of-Shipment)");
		}

		private bool ChildExist(EntityBase arg1)
		{
            Connection model = arg1 as Connection;
            // The result is cast with as, so a repository item of another type counts the same as
            // no item and the rule fails.
            ShipmentLeanCard _ShipmentLeanCard = validationRepository.GetFullItemById(model.ChildEntityID, "ShipmentLeanCard", typeof(ShipmentLeanCard)) as ShipmentLeanCard;
			return (_ShipmentLeanCard != null);
		}
		
		private bool ParentExist(EntityBase arg1)
		{
            Connection model = arg1 as Connection;
            Shipment _Shipment = validationRepository.GetFullItemById(model.ParentEntityID, "Shipment", typeof(Shipment)) as Shipment;
			return (_Shipment != null);
		}
		private bool IsLoginUser(EntityBase arg1, string tagItemId)
		{
			// Only the current security context is read; the connection and ChildEntityID value
			// passed by the two-argument Must do not affect the outcome.
			return siteToken.GetSecurityContext().UserId != null;
		}

		/// <summary>
		/// Each failed rule adds its own message, so one call can report up to three failures.
		/// </summary>
		public override FluentValidation.Results.ValidationResult IsSatisfiedby(Connection entity)
		{
			return Validate(entity);
		}
	}
}
