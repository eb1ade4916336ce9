/*
 * Validates a Connection from a Person parent to a SiteManager child. The constructor registers
 * three rules: a non-null signed-in UserId, a Person found for ParentEntityID, and a SiteManager
 * found for ChildEntityID. IsSatisfiedby runs all of them and returns every failure together.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
	public class SiteManagerOfPerson : ITagSpecificValidator<Connection>
	{
		private readonly IValidationRepository validationRepository;
		private readonly ISecurityContextProvider siteToken;
		/// <summary>
		/// ParentEntity Name:Person
		/// ChildEntity Name:SiteManager
		/// </summary>
		public SiteManagerOfPerson(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
		{
			this.validationRepository = validationRepository;
			this.siteToken = siteToken;

			// Stop cascade is scoped to this one-check chain and does not halt the two repository
			// rules that follow.
			RuleFor(model => model.ChildEntityID)
			.Cascade(CascadeMode.Stop)
			.Must(IsLoginUser).WithMessage("You are not LoggedIn user");

			RuleFor(model => model)
			.Cascade(CascadeMode.Stop)
			.Must(ParentExist).WithMessage("There is no SiteManager for this parent id(SiteManager-Of-Person)");

			RuleFor(model => model)
			.Cascade(CascadeMode.Stop)
			.Must(ChildExist).WithMessage("There is no Person for this child id(SiteManager-Of-Person)");
		}

		private bool ParentExist(EntityBase arg1)
		{
            Connection model = arg1 as Connection;
            // Person comes from the PlatformDataService entities namespace; a null or wrongly
            // typed lookup result fails this rule.
            Person _Person = validationRepository.GetFullItemById(model.ParentEntityID, "Person", typeof(Person)) as Person;
			return (_Person != null);
		}
		private bool ChildExist(EntityBase arg1)
		{
            Connection model = arg1 as Connection;
            // ChildEntityID must resolve to a SiteManager, and a lookup returning any other type
            // counts as missing.
            SiteManager _SiteManager = validationRepository.GetFullItemById(model.ChildEntityID, "SiteManager", typeof(SiteManager)) as SiteManager;
			return (_SiteManager != null);
		}
		private bool IsLoginUser(EntityBase arg1, string tagItemId)
		{
			// Ignores both arguments and reads only the current security context, so the answer is
			// the same for any connection.
			return siteToken.GetSecurityContext().UserId != null;
		}

		public override FluentValidation.Results.ValidationResult IsSatisfiedby(Connection entity)
		{
			// An empty error list in the result means the connection passes all three rules.
			return Validate(entity);
		}
	}
}
