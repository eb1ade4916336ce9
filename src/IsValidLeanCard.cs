/*
 * Guards a LeanCard before it is stored. Rules require a signed-in user and non-empty ActivityId,
 * ProjectId and SiteId, and a last rule asks the repository for another card with the same
 * project, site and activity. IsSatisfiedby runs these rules through Validate. A clash is reported
 * with the error code APP_SHIPMENTS.LEAN_CARD_ALREADY_EXIST, so the result carries that code.
 */
using System.Linq.Expressions;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsValidLeanCard : ITagSpecificValidator<LeanCard>
    {
        private readonly IValidationRepository _validationRepository;
        private readonly ISecurityContextProvider _siteToken;
        private readonly IRepository mongoRepository;
        public IsValidLeanCard(IValidationRepository validationRepository, ISecurityContextProvider siteToken, IRepository mongoRepo)
        {
            this._validationRepository = validationRepository;
            _siteToken = siteToken;
            this.mongoRepository = mongoRepo;
            // IsLoginUser ignores the ActivityId it is given, so this rule reflects only whether
            // the security context has a UserId.
            RuleFor(model => model.ActivityId).Cascade(CascadeMode.Stop)
                .Must(IsLoginUser).WithMessage("You are not LoggedIn user (IsValidLeanCard)");
            RuleFor(model => model.ActivityId).Cascade(CascadeMode.Stop).NotNull().NotEmpty()
                .WithMessage("ActivityId require (IsValidLeanCard)");
            RuleFor(model => model.ProjectId).Cascade(CascadeMode.Stop).NotNull().NotEmpty()
                .WithMessage("ProjectId require (IsValidLeanCard)");
            RuleFor(model => model.SiteId).Cascade(CascadeMode.Stop).NotNull().NotEmpty()
                .WithMessage("SiteId require (IsValidLeanCard)");
            // The rule targets the whole card because the lookup needs ProjectId, SiteId,
            // ActivityId and ItemId together.
            RuleFor(model => model).Cascade(CascadeMode.Stop)
                .Must(IsDuplicateLeanCard).WithErrorCode("APP_SHIPMENTS.LEAN_CARD_ALREADY_EXIST")
                .WithMessage("This leancard already exist");
        }
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return _siteToken.GetSecurityContext().UserId != null;
        }
        public override ValidationResult IsSatisfiedby(LeanCard entity)
        {
            return Validate(entity);
        }
        /// <summary>
        /// Returns true, which passes the rule, when no stored card shares this card's project,
        /// site and activity. The ItemId test leaves out the card itself, so saving an existing
        /// card again does not clash with its own record. Example: a card with ItemId 7 and project
        /// P, site S, activity A, plus a stored card with ItemId 3 and P, S, A, gives a non-null
        /// result, so this returns false and validation fails.
        /// </summary>
        private bool IsDuplicateLeanCard(EntityBase entity)
        {
            var leanNew = entity as LeanCard;
            var oldLean=mongoRepository.GetItem<LeanCard>(l => l.ProjectId == leanNew.ProjectId && l.SiteId == leanNew.SiteId && l.ActivityId == leanNew.ActivityId && l.ItemId != leanNew.ItemId);
            if (oldLean == null)
            {
                return true;
            }
            return false;
        }
    }
}
