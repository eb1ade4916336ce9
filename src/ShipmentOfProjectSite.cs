/*
 * Validates a Connection whose parent is a ProjectSite and whose child is a Shipment. The
 * constructor wires three rules through the injected repository and security context, and
 * IsSatisfiedby returns their combined FluentValidation result.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
	public class ShipmentOfProjectSite : ITagSpecificValidator<Connection>
	{
		private readonly IValidationRepository validationRepository;
		private readonly ISecurityContextProvider siteToken;
		/// <summary>
		/// ParentEntity Name:ProjectSite
		/// ChildEntity Name:Shipment
		/// </summary>
		public ShipmentOfProjectSite(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
		{
			this.validationRepository = validationRepository;
			this.siteToken = siteToken;

			// The two-argument Must hands IsLoginUser the whole connection and the ChildEntityID
			// value; neither is used, and the check depends only on the signed-in user.
			RuleFor(model => model.ChildEntityID)
			.Cascade(CascadeMode.Stop)
			.Must(IsLoginUser).WithMessage("You are not LoggedIn user");

			// Cascade Stop has no effect across rules, so this existence check runs even after a
			// login failure.
			RuleFor(model => model)
			.Cascade(CascadeMode.Stop)
			.Must(ParentExist).WithMessage("There is no Shipment for this parent id(Shipment-Of-ProjectSite)");

			RuleFor(model => model)
			.Cascade(CascadeMode.Stop)
			.Must(ChildExist).WithMessage("There is no ProjectSite for this child id(Shipment-Of-ProjectSite)");
		}

		private bool ParentExist(EntityBase arg1)
		{
            Connection model = arg1 as Connection;
            // Using as means a lookup returning something other than a ProjectSite fails the rule
            // just like a missing item.
            ProjectSite _ProjectSite = validationRepository.GetFullItemById(model.ParentEntityID, "ProjectSite", typeof(ProjectSite)) as ProjectSite;
			return (_ProjectSite != null);
		}
		private bool ChildExist(EntityBase arg1)
		{
            Connection model = arg1 as Connection;
            // ChildEntityID must resolve to an existing Shipment.
            Shipment _Shipment = validationRepository.GetFullItemById(model.ChildEntityID, "Shipment", typeof(Shipment)) as Shipment;
			return (_Shipment != null);
		}
		private bool IsLoginUser(EntityBase arg1, string tagItemId)
		{
			return siteToken.GetSecurityContext().UserId != null;
		}

		public override FluentValidation.Results.ValidationResult IsSatisfiedby(Connection entity)
		{
			// Runs all three rules, so a single result may carry several messages.
			return Validate(entity);
		}
	}
}
