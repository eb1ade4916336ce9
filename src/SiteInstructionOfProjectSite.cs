/*
 * Checks that a signed-in user is present and that a Connection links an existing ProjectSite
 * parent to an existing SiteInstruction child. The constructor registers the three rules against
 * the injected repository and security context, and IsSatisfiedby runs them together.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
	public class SiteInstructionOfProjectSite : ITagSpecificValidator<Connection>
	{
		private readonly IValidationRepository validationRepository;
		private readonly ISecurityContextProvider siteToken;
		/// <summary>
		/// ParentEntity Name:ProjectSite
		/// ChildEntity Name:SiteInstruction
		/// </summary>
		public SiteInstructionOfProjectSite(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
		{
			this.validationRepository = validationRepository;
			this.siteToken = siteToken;

			// This chain holds only one Must, so Stop does not keep the later parent and child
			// rules from running.
			RuleFor(model => model.ChildEntityID)
			.Cascade(CascadeMode.Stop)
			.Must(IsLoginUser).WithMessage("You are not LoggedIn user");

			RuleFor(model => model)
			.Cascade(CascadeMode.Stop)
			.Must(ParentExist).WithMessage("There is no ProjectSite for this parent id(SiteInstruction-Of-ProjectSite)");

			RuleFor(model => model)
			.Cascade(CascadeMode.Stop)
			.Must(ChildExist).WithMessage("There is no SiteInstruction for this child id(SiteInstruction-Of-ProjectSite)");
		}

		private bool ParentExist(EntityBase arg1)
		{
            Connection model = arg1 as Connection;
            // The parent id is resolved as a ProjectSite; a null or wrongly typed result from the
            // cast makes the rule fail.
            ProjectSite _ProjectSite = validationRepository.GetFullItemById(model.ParentEntityID, "ProjectSite", typeof(ProjectSite)) as ProjectSite;
			return (_ProjectSite != null);
		}
		private bool ChildExist(EntityBase arg1)
		{
            Connection model = arg1 as Connection;
            // The child id is resolved as a SiteInstruction; a null or wrongly typed result from
            // the cast likewise fails the rule.
            SiteInstruction _SiteInstruction = validationRepository.GetFullItemById(model.ChildEntityID, "SiteInstruction", typeof(SiteInstruction)) as SiteInstruction;
			return (_SiteInstruction != null);
		}
		private bool IsLoginUser(EntityBase arg1, string tagItemId)
		{
			// A non-null UserId in the current security context is the only condition; the
			// arguments from Must are ignored.
			return siteToken.GetSecurityContext().UserId != null;
		}

		public override FluentValidation.Results.ValidationResult IsSatisfiedby(Connection entity)
		{
			// Every rule is evaluated, and each failure adds its message to the returned result.
			return Validate(entity);
		}
	}
}
