/*
 * Checks that an EntitySecurityPermissionsArchive has both an entity name and an item id. The
 * constructor registers the two rules, and IsSatisfiedby runs FluentValidation's Validate over
 * them.
 */
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService;
using FluentValidation;
using FluentValidation.Results;

namespace TagValidators
{
    public class EntitySecurityPermissionsArchiveTagValidator : ITagSpecificValidator<EntitySecurityPermissionsArchive>
    {
        #region Constructors

        public EntitySecurityPermissionsArchiveTagValidator()
        {
            // NotEmpty fails on null or default values, and for strings also on empty or
            // whitespace-only text. The two rules are independent, so a record missing both fields
            // reports two errors.
            RuleFor(p => p.EntityName).NotEmpty().WithMessage("EntityName is required field");
            RuleFor(p => p.EntityItemId).NotEmpty().WithMessage("EntityItemId is required field");
        }

        #endregion

        #region Methods

        public override ValidationResult IsSatisfiedby(EntitySecurityPermissionsArchive entity)
        {
            return Validate(entity);
        }

        #endregion
    }
}
