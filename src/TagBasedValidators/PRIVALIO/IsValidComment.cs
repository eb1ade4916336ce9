/*
 * Decides whether the current user may post a PRIVALIOComment. The user must be signed in, and the
 * comment's EntityItemId must name a calendar event that the user either created or may read.
 * IsCreator and isInvitedGuest each query the validation repository and the security context, and
 * the constructor's rules combine them. IsSatisfiedby runs the rules and returns the result.
 */
using System;
using System.Linq;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.PRIVALIO;
using FluentValidation;
using FluentValidation.Results;

namespace TagValidators.TagBasedValidators.PRIVALIO
{
    public class IsValidComment : ITagSpecificValidator<PRIVALIOComment>
    {
        private readonly IValidationRepository _validationRepository;

        private readonly ISecurityContextProvider _siteToken;

        public IsValidComment(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            _validationRepository = validationRepository;
            _siteToken = siteToken;

            RuleFor(model => model.ItemId).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("You are not LoggedIn user.");
            // The creator check and the invited-guest check are separate rules on the same
            // property. Each is skipped when the other holds, so either one lets the comment pass.
            RuleFor(model => model.EntityItemId).Cascade(CascadeMode.Stop).Must(IsCreator).Unless(model => isInvitedGuest(model.EntityItemId)).WithMessage("You don't have permission to comment on the event.");
            RuleFor(model => model.EntityItemId).Cascade(CascadeMode.Stop).Must(isInvitedGuest).Unless(model => IsCreator(model.EntityItemId)).WithMessage("You don't have permission to comment on the event.");
        }

        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return _siteToken.GetSecurityContext().UserId != null;
        }

        public bool IsCreator(string itemId)
        {
            // Looked up by id and the type name. The result is cast to BlocksRootEntityBase so
            // that CreatedBy can be read.
            var calendarEvent = _validationRepository.GetItemById(itemId, "PRIVALIOCalendarEvent");
            // With no signed-in user the null-conditional call yields null, which does not equal
            // true, so the method returns false instead of throwing.
            return calendarEvent != null && _siteToken.GetSecurityContext().UserId?.Equals(((BlocksRootEntityBase)calendarEvent).CreatedBy) == true;
        }

        public bool isInvitedGuest(string itemId)
        {
            // When several events match, only the first one is used.
            var eventItem = _validationRepository.GetItems<PRIVALIOCalendarEvent>(p => p.ItemId == itemId).ToList().FirstOrDefault();
            var loggedInUserId = _siteToken.GetSecurityContext().UserId;
            // An unknown event, one with no read list, or no signed-in user is never treated as an invitation.
            if (eventItem?.IdsAllowedToRead == null || loggedInUserId == null) return false;
            // An entry qualifies when it contains the user id as a substring. Array.Find returns
            // null when no entry matches, which makes the method return false.
            return !string.IsNullOrEmpty(Array.Find(eventItem.IdsAllowedToRead, elem => { return elem.Contains(loggedInUserId); }));
        }

        public override ValidationResult IsSatisfiedby(PRIVALIOComment entity)
        {
            return Validate(entity);
        }
    }
}
