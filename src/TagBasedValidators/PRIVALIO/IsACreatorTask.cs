/*
 * Validates the creation or editing of an SLPCTaskColumn. A stored column with the same ItemId
 * decides the path. With no stored column, the caller needs one of four roles and the Title must
 * pass the string and length checks. With a stored column, the caller must be its creator and the
 * Title must be unchanged or valid; a logged-in user is required first by a separate rule.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Zalvalor.Entities.PrimaryEntities.SLPC.Task;
using System.Collections.Generic;
using System.Linq;

namespace TagValidators.TagBasedValidators.PRIVALIO
{
    public class IsACreatorTask : ITagSpecificValidator<SLPCTaskColumn>
    {
        private readonly IValidationRepository _validationRepository;
        private readonly ISecurityContextProvider _siteToken;

        public IsACreatorTask(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            _validationRepository = validationRepository;
            _siteToken = siteToken;
            RuleFor(model => model.ItemId).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("You are not LoggedIn user (IsACreatorTask)");
            RuleFor(model => model).Cascade(CascadeMode.Stop).Must(IsValidAddOrUpdateTaskColumn).WithMessage("You don't have enough permission or the model is invalid (IsACreatorTask)");
        }

        private bool IsValidAddOrUpdateTaskColumn(SLPCTaskColumn taskColumn)
        {
            var itemId = taskColumn.ItemId;

            var storedColumn = _validationRepository.GetItems<SLPCTaskColumn>(x => x.ItemId == itemId).FirstOrDefault();
            // A stored column with a null ItemId is handled as a new column.
            if (storedColumn == null || storedColumn.ItemId == null)
            {
                var AllowedRoles = new List<string>() { "admin", "internal sales manager", "internal sales", "internal ops" };
                var isAllowdToCreateColumn = IsAllowdToCreateColumn(AllowedRoles);
                var TitleValid = ValidatorHelpers.IsString(taskColumn.Title) && ValidatorHelpers.IsLengthMaxTwoFifty(taskColumn.Title);
                // Both values are computed before they are combined, so the title is checked even
                // when the role check has already failed.
                return isAllowdToCreateColumn && TitleValid;
            }

            var updatedTitleValid = storedColumn.Title == taskColumn.Title || ( ValidatorHelpers.IsString(taskColumn.Title) && ValidatorHelpers.IsLengthMaxTwoFifty(taskColumn.Title));
            // Unlike contact updates there is no admin override: only the creator may edit,
            // whatever roles the caller holds.
            return IsCreator(storedColumn.CreatedBy) && updatedTitleValid;
        }

        private bool IsAllowdToCreateColumn(List<string> AllowedRoles)
        {
            var securityContext = _siteToken.GetSecurityContext();
            var userRoles = securityContext.Roles.ToList();
            return AllowedRoles.Intersect(userRoles).Count() > 0;
        }

        public bool IsCreator(string createdBy)
        {
            // A null UserId makes ?. yield null, and null == true is false, so an anonymous caller
            // is never treated as the creator.
            return _siteToken.GetSecurityContext().UserId?.Equals(createdBy) == true;
        }

        public bool IsLoginUser(EntityBase arg1, string arg2) => _siteToken.GetSecurityContext().UserId != null ? true : false;
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(SLPCTaskColumn entity) => base.Validate(entity);
    }
}
