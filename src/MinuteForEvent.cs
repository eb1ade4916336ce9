/*
 * Validates a Connection whose parent should be a Minute and whose child should be an Event. The
 * constructor builds three separate rules, and IsSatisfiedby runs them all. The first requires a
 * user id in the current security context. The second requires ParentEntityID to resolve to a
 * Minute through the validation repository, and the third requires ChildEntityID to resolve to an
 * Event. No rule stops another, so an anonymous call still performs both repository lookups and
 * can return all three messages.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public partial class MinuteForEvent : ITagSpecificValidator<Connection>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;


        public MinuteForEvent(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;


            // IsLoginUser ignores ChildEntityID, and the property only gives the rule a target.
            RuleFor(model => model.ChildEntityID)
                .Cascade(CascadeMode.Stop)
                .Must(IsLoginUser).WithMessage("You are not LoggedIn user");

            // The whole model is the target because the check needs ParentEntityID together with
            // the repository, not a single property value.
            RuleFor(model => model)
                .Cascade(CascadeMode.Stop)
                .Must(ParentExist).WithMessage("There is no Minute for this parent id(Minute-For-Event)");

            RuleFor(model => model)
                .Cascade(CascadeMode.Stop)
                .Must(ChildExist).WithMessage("There is no Event for this child id(Minute-For-Event)");

        }
        private bool ParentExist(EntityBase arg1)
        {
            var entity = arg1 as Connection;
            // The lookup uses the type name and the Type. The as cast gives null when the
            // repository returns null or an object that is not a Minute, and both cases fail the
            // rule.
            var data = validationRepository.GetFullItemById(entity.ParentEntityID, "Minute", typeof(Dalsalix.Ecap.Entities.PrimaryEntities.GalriDor.Minute)) as Dalsalix.Ecap.Entities.PrimaryEntities.GalriDor.Minute;
            return data != null;
        }

        private bool ChildExist(EntityBase arg1)
        {
            var entity = arg1 as Connection;
            // An id that points to some other kind of item, such as a Minute, fails here as well,
            // because the cast to Event yields null.
            var data = validationRepository.GetFullItemById(entity.ChildEntityID, "Event", typeof(Dalsalix.Ecap.Entities.PrimaryEntities.GalriDor.Event)) as Dalsalix.Ecap.Entities.PrimaryEntities.GalriDor.Event;
            return data != null;
        }

        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Connection entity)
        {
            return Validate(entity);
        }
    }
}
