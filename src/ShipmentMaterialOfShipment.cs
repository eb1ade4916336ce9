/*
 * Accepts a Connection only when a user is signed in, ParentEntityID resolves to a Shipment and
 * ChildEntityID resolves to a ShipmentMaterial. Rules are registered once in the constructor, and
 * IsSatisfiedby evaluates all of them through FluentValidation.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
	public class ShipmentMaterialOfShipment : ITagSpecificValidator<Connection>
	{
		private readonly IValidationRepository validationRepository;
		private readonly ISecurityContextProvider siteToken;
		/// <summary>
		/// ParentEntity Name:Shipment
		/// ChildEntity Name:ShipmentMaterial
		/// </summary>
		public ShipmentMaterialOfShipment(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
		{
			this.validationRepository = validationRepository;
			this.siteToken = siteToken;

			// Cascade Stop covers just this single Must, so the parent and child rules are still
			// evaluated when no user is signed in.
			RuleFor(model => model.ChildEntityID)
			.Cascade(CascadeMode.Stop)
			.Must(IsLoginUser).WithMessage("You are not LoggedIn user");

			RuleFor(model => model)
			.Cascade(CascadeMode.Stop)
			.Must(ParentExist).WithMessage("There is no ShipmentMaterial for this parent id(ShipmentMaterial-Of-Shipment)");

			RuleFor(model => model)
			.Cascade(CascadeMode.Stop)
			.Must(ChildExist).WithMessage("There is no Shipment for this child id(ShipmentMaterial-Of-Shipment)");
		}

		private bool ParentExist(EntityBase arg1)
		{
            Connection model = arg1 as Connection;
            // The id is looked up under the "Shipment" name and type, and a null or differently
            // typed result makes the rule fail.
            Shipment _Shipment = validationRepository.GetFullItemById(model.ParentEntityID, "Shipment", typeof(Shipment)) as Shipment;
			return (_Shipment != null);
		}
		private bool ChildExist(EntityBase arg1)
		{
            Connection model = arg1 as Connection;
            // The child id must name a ShipmentMaterial; a missing item yields null and the rule
            // fails.
            ShipmentMaterial _ShipmentMaterial = validationRepository.GetFullItemById(model.ChildEntityID, "ShipmentMaterial", typeof(ShipmentMaterial)) as ShipmentMaterial;
			return (_ShipmentMaterial != null);
		}
		private bool IsLoginUser(EntityBase arg1, string tagItemId)
		{
			// Passes whenever the security context carries a non-null UserId, whatever the
			// connection holds.
			return siteToken.GetSecurityContext().UserId != null;
		}

		/// <summary>
		/// Returns the collected failures, with an empty error list meaning the connection passes.
		/// </summary>
		public override FluentValidation.Results.ValidationResult IsSatisfiedby(Connection entity)
		{
			return Validate(entity);
		}
	}
}
