/*
 * Checks a Connection before it is accepted: a user must be signed in, its ParentEntityID must
 * resolve to a stored Category and its ChildEntityID to a stored Event. The constructor registers
 * the three rules, and IsSatisfiedby runs them all through Validate, returning the combined
 * result.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public partial class CategoryForEvent : ITagSpecificValidator<Connection>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public CategoryForEvent(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // The rule is attached to ChildEntityID only so that the two-argument Must overload
            // can be used. The property value arrives as arg2 and is ignored, because the check
            // reads only the security context.
            RuleFor(model => model.ChildEntityID).Cascade(CascadeMode.Stop)
                .Must(IsLoginUser).WithMessage("You are not LoggedIn user");

            RuleFor(model => model).Cascade(CascadeMode.Stop)
                .Must(ParentExist).WithMessage("There is no Category for this parent id(Category-For-Event)");

            RuleFor(model => model).Cascade(CascadeMode.Stop)
                .Must(ChildExist).WithMessage("There is no Event for this child id(Category-For-Event)");
        }

        private bool ParentExist(EntityBase arg1)
        {
            var entity = arg1 as Connection;
            // The lookup passes both the collection name and the expected type. The as cast turns
            // a missing record, or a record of another type, into null, and null fails the rule.
            var data = validationRepository.GetFullItemById(entity.ParentEntityID, "Category", typeof(Dalsalix.Ecap.Entities.PrimaryEntities.GalriDor.Category)) as Dalsalix.Ecap.Entities.PrimaryEntities.GalriDor.Category;
            return data != null;
        }

        private bool ChildExist(EntityBase arg1)
        {
            var entity = arg1 as Connection;
            var data = validationRepository.GetFullItemById(entity.ChildEntityID, "Event", typeof(Dalsalix.Ecap.Entities.PrimaryEntities.GalriDor.Event)) as Dalsalix.Ecap.Entities.PrimaryEntities.GalriDor.Event;
            return data != null;
        }

        private bool IsLoginUser(EntityBase arg1, string arg2)
            => siteToken.GetSecurityContext().UserId != null;

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Connection entity)
        {
            return Validate(entity);
        }
    }
}
