/*
 * Checks many kinds of settings entity for a duplicate name (or, for OS languages, a duplicate
 * code) and for a few required fields, and returns the failures as a FluentValidation result. The
 * constructor registers one conditional rule group per entity type, and each group is gated on the
 * entity's exact runtime type, so a validation run reaches only the group for that entity. Each
 * uniqueness predicate asks the injected repository for other records of the same type whose value
 * matches case-insensitively and whose ItemId differs, and it passes when none are found.
 * IsSatisfiedby is the entry point and runs all registered groups through Validate.
 */
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.Nordero;

namespace TagValidators
{
    /// <summary>
    /// The inherited When, RuleFor and Validate members hold the rule set, so an instance validates
    /// only through the rules its own constructor registers.
    /// </summary>
    public class NorderoSettings : ITagSpecificValidator
    {
        /// <summary>
        /// Read only when a uniqueness predicate runs at validation time, not when the rules are
        /// registered, so it must be usable for as long as this validator is used.
        /// </summary>
        private readonly IValidationRepository _validationRepository;
        public NorderoSettings(IValidationRepository validationRepository)
        {
            _validationRepository = validationRepository;
            // Registers the rules once per instance; without this call Validate would have no
            // rules and would report every entity as valid.
            ValidationRules();
        }


        /// <summary>
        /// An entity whose exact type matches none of the When conditions gets no rules, so the
        /// result is valid with no errors.
        /// </summary>
        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }

        private void ValidationRules()
        {
            // The exact GetType() comparison means a type derived from NorderoProductLanguage will
            // not match, and none of its rules will run.
            When(model => model.GetType() == typeof(NorderoProductLanguage), () =>
            {
                // The cast in the property selector is safe only because the When condition has
                // already confirmed the type; the same holds for every group below.
                RuleFor(model => (NorderoProductLanguage)model)
                     .Cascade(CascadeMode.Stop)
                     .Must(IsExistingProductLanguage).WithErrorCode("PRODUCT_LANGUAGE_EXISTS_ERROR_MESSAGE").WithMessage("Language with same name already exists.");
            });
            When(model => model.GetType() == typeof(NorderoApplicationTypeSetting), () =>
            {
                RuleFor(model => (NorderoApplicationTypeSetting)model)
                     .Cascade(CascadeMode.Stop)
                     .Must(IsExistingApplicationType).WithErrorCode("APPLICATION_TYPE_ERROR_MESSAGE").WithMessage("Application Type with same name already exists");
            });

            #region Settings Validator
            // Rules in this region that have no WithErrorCode fall back to the library's default
            // error code, so callers cannot tell these failures apart by code, only by message.
            When(model => model.GetType() == typeof(NorderoInstallerTypeSetting), () =>
            {
                RuleFor(model => (NorderoInstallerTypeSetting)model)
                     .Cascade(CascadeMode.Stop)
                     .Must(NameAlreadyExists).WithMessage("Installer type with same name already exists");
            });

            When(model => model.GetType() == typeof(NorderoArchitectureSetting), () =>
            {
                RuleFor(model => (NorderoArchitectureSetting)model)
                    .Cascade(CascadeMode.Stop)
                    .Must(NameAlreadyExists).WithMessage("Architecture with same name already exists");
            });

            When(model => model.GetType() == typeof(NorderoOSTypeSetting), () =>
            {
                RuleFor(model => (NorderoOSTypeSetting)model)
                        .Cascade(CascadeMode.Stop)
                        .Must(NameAlreadyExists).WithMessage("OS Type with same name already exists");
            });

            // Uniqueness here is checked on Code rather than Name; see CodeAlreadyExists.
            When(model => model.GetType() == typeof(NorderoOSLanguage), () =>
            {
                RuleFor(model => (NorderoOSLanguage)model)
                    .Cascade(CascadeMode.Stop)
                    .Must(CodeAlreadyExists).WithMessage("OS Language with same code already exists");
            });

            When(model => model.GetType() == typeof(NorderoOfficeSetting), () =>
            {
                RuleFor(model => (NorderoOfficeSetting)model)
                    .Cascade(CascadeMode.Stop)
                    .Must(NameAlreadyExists).WithErrorCode("OFFICE_TYPE_NAME_EXISTS").WithMessage("Office type with same name already exists");
            });

            When(model => model.GetType() == typeof(NorderoOfficeReleaseChannel), () =>
            {
                RuleFor(model => (NorderoOfficeReleaseChannel)model)
                    .Cascade(CascadeMode.Stop)
                    .Must(NameAlreadyExists).WithErrorCode("OFFICE_RELEASE_CHANNEL_NAME_EXISTS").WithMessage("Office release channel with same name already exists");
            });

            When(model => model.GetType() == typeof(NorderoOfficeBitness), () =>
            {
                RuleFor(model => (NorderoOfficeBitness)model)
                    .Cascade(CascadeMode.Stop)
                    .Must(NameAlreadyExists).WithErrorCode("OFFICE_BITNESS_NAME_EXISTS").WithMessage("Office bitness with same name already exists");
            });

            When(model => model.GetType() == typeof(NorderoOSBitness), () =>
            {
                RuleFor(model => (NorderoOSBitness)model)
                    .Cascade(CascadeMode.Stop)
                    .Must(NameAlreadyExists).WithErrorCode("OS_BITNESS_NAME_EXISTS").WithMessage("OS bitness with same name already exists");
            });

            When(model => model.GetType() == typeof(NorderoOfficeVersion), () =>
            {
                RuleFor(model => (NorderoOfficeVersion)model)
                    .Cascade(CascadeMode.Stop)
                    .Must(NameAlreadyExists).WithErrorCode("OFFICE_VERSION_NAME_EXISTS").WithMessage("Office version with same name already exists");
            });

            // All three rules in this group run independently, so one entity can report a
            // duplicate name and a missing information text at the same time.
            When(model => model.GetType() == typeof(NorderoResourceDeploymentPerUser), () =>
            {
                RuleFor(model => (NorderoResourceDeploymentPerUser)model)
                    .Cascade(CascadeMode.Stop)
                    .Must(NameDoesNotExists).WithErrorCode("RESOURSEDEPLOYMENT_PERUSER_NAME_EXISTS").WithMessage("Resourse deployment (per user) with same name already exists");
                // The required check is its own rule and is not a guard for the uniqueness rule
                // above it. That predicate still runs, and passes a missing name for this rule to report.
                RuleFor(model => (NorderoResourceDeploymentPerUser)model)
                    .Cascade(CascadeMode.Stop)
                    .Must(model => !string.IsNullOrWhiteSpace(model.Name)).WithErrorCode("RESOURSEDEPLOYMENT_PERUSER_NAME_REQUIRED").WithMessage("Resourse deployment (per user) name is required");
                RuleFor(model => (NorderoResourceDeploymentPerUser)model)
                    .Cascade(CascadeMode.Stop)
                    .Must(model => !string.IsNullOrWhiteSpace(model.InformationText)).WithErrorCode("RESOURSEDEPLOYMENT_PERUSER_INFOTEXT_REQUIRED").WithMessage("Resourse deployment (per user) information text is required");
            });

            When(model => model.GetType() == typeof(NorderoClientType), () =>
            {
                // As in the per-user group, a null Name passes this uniqueness check and is
                // reported only by the required rule that follows.
                RuleFor(model => (NorderoClientType)model)
                    .Cascade(CascadeMode.Stop)
                    .Must(NameDoesNotExists).WithErrorCode("CLIENT_TYPE_NAME_EXISTS").WithMessage("Client type with same name already exists");
                // A whitespace-only name such as "  " is not null, so the uniqueness query above
                // still runs on it, while this rule reports it as missing.
                RuleFor(model => (NorderoClientType)model)
                    .Cascade(CascadeMode.Stop)
                    .Must(model => !string.IsNullOrWhiteSpace(model.Name)).WithErrorCode("CLIENT_TYPE_NAME_REQUIRED").WithMessage("Client type name is required");
            });

            When(model => model.GetType() == typeof(NorderoEnvDeploymentSystemSetting), () =>
            {
                RuleFor(model => (NorderoEnvDeploymentSystemSetting)model)
                    .Cascade(CascadeMode.Stop)
                    .Must(NameAlreadyExists).WithMessage("Env. Development System with same name already exists");
            });

            When(model => model.GetType() == typeof(NorderoProductVendorSetting), () =>
            {
                RuleFor(model => (NorderoProductVendorSetting)model)
                    .Cascade(CascadeMode.Stop)
                    .Must(NameAlreadyExists).WithMessage("Product vendor with same name already exists");
            });

            When(model => model.GetType() == typeof(NorderoVendorPackageSetting), () =>
            {
                RuleFor(model => (NorderoVendorPackageSetting)model)
                    .Cascade(CascadeMode.Stop)
                    .Must(NameAlreadyExists).WithMessage("Vendor Package with same name already exists");
            });

            When(model => model.GetType() == typeof(NorderoSetupTechnologySetting), () =>
            {
                RuleFor(model => (NorderoSetupTechnologySetting)model)
                    .Cascade(CascadeMode.Stop)
                    .Must(NameAlreadyExists).WithMessage("Setup Technoogy with same name already exists");
            });

            // The uniqueness check uses IsExistingProductCategory, which passes when no other
            // record has the name, despite what the method's name suggests.
            When(model => model.GetType() == typeof(NorderoProductCategory), () =>
            {
                RuleFor(model => (NorderoProductCategory)model)
                 .Cascade(CascadeMode.Stop)
                 .Must(IsExistingProductCategory).WithMessage("Product category with same name already exists");
            });
            // The only group with no repository lookup; a null, empty or whitespace FileId fails.
            When(model => model.GetType() == typeof(NorderoTermsAndCondition), () =>
            {
                RuleFor(model => (NorderoTermsAndCondition)model)
                    .Cascade(CascadeMode.Stop)
                    .Must(x => !string.IsNullOrWhiteSpace(x.FileId)).WithErrorCode("TERMS_AND_CONDITION_FILE_MISSING").WithMessage("FileId cannot be empty");
            });
            #endregion
        }

        /// <summary>
        /// Passes when no other category shares the name. The as-cast cannot give null here because
        /// the When guard fixes the type. Example: stored "Tools" with ItemId 5 makes a new "tools"
        /// with ItemId 7 fail, while renaming record 5 to "TOOLS" passes because record 5 is
        /// excluded by its own ItemId.
        /// </summary>
        private bool IsExistingProductCategory(EntityBase args)
        {
            var model = args as NorderoProductCategory;
            // A missing name is treated as passing, so this rule never reports a null Name; no
            // required rule exists for this type.
            if (model.Name == null) return true;
            // The ItemId filter keeps an update of an existing record from matching itself;
            // ToLower on both sides makes the comparison case-insensitive. The query only runs
            // when the model's name is non-null, because of the check above.
            var list = _validationRepository.GetItems<NorderoProductCategory>(x => x.Name.ToLower() == model.Name.ToLower() && x.ItemId != model.ItemId).ToList();
            // Passing means the list holds no matching record; a null list is also treated as
            // passing.
            return (list == null || list.Count == 0);
        }

        /// <summary>
        /// Same pattern as IsExistingProductCategory, but compares LanguageName rather than Name.
        /// </summary>
        private bool IsExistingProductLanguage(EntityBase args)
        {
            var model = args as NorderoProductLanguage;
            if (model.LanguageName == null) return true;
            var list = _validationRepository.GetItems<NorderoProductLanguage>(x => x.LanguageName.ToLower() == model.LanguageName.ToLower() && x.ItemId != model.ItemId).ToList();
            return (list == null || list.Count == 0);
        }

        /// <summary>
        /// Excludes the current record by args.ItemId, which is the same object as model, so the
        /// behaviour matches the other predicates.
        /// </summary>
        private bool IsExistingApplicationType(EntityBase args)
        {
            var model = args as NorderoApplicationTypeSetting;
            if (model.Name == null) return true;
            var list = _validationRepository.GetItems<NorderoApplicationTypeSetting>(x => x.Name.ToLower() == model.Name.ToLower() && x.ItemId != args.ItemId).ToList();
            return (list == null || list.Count == 0);
        }

        #region Settings Validator
        /// <summary>
        /// Each overload matches one entity type, and the compiler chooses the overload from the
        /// type passed to Must in the matching RuleFor. Every overload passes on a null Name and
        /// otherwise looks for another record of the same type with the same name ignoring case.
        /// </summary>
        private bool NameAlreadyExists(NorderoInstallerTypeSetting model)
        {
            if (model.Name == null) return true;
            var list = _validationRepository.GetItems<NorderoInstallerTypeSetting>(x => x.Name.ToLower() == model.Name.ToLower() && x.ItemId != model.ItemId).ToList();
            return list == null || list.Count == 0;
        }

        private bool NameAlreadyExists(NorderoArchitectureSetting model)
        {
            if (model.Name == null) return true;
            var list = _validationRepository.GetItems<NorderoArchitectureSetting>(x => x.Name.ToLower() == model.Name.ToLower() && x.ItemId != model.ItemId).ToList();
            return list == null || list.Count == 0;
        }

        private bool NameAlreadyExists(NorderoOSTypeSetting model)
        {
            if (model.Name == null) return true;
            var list = _validationRepository.GetItems<NorderoOSTypeSetting>(x => x.Name.ToLower() == model.Name.ToLower() && x.ItemId != model.ItemId).ToList();
            return list == null || list.Count == 0;
        }

        /// <summary>
        /// Same duplicate check as the name overloads, applied to Code; a null Code passes.
        /// </summary>
        private bool CodeAlreadyExists(NorderoOSLanguage model)
        {
            if (model.Code == null) return true;
            var list = _validationRepository.GetItems<NorderoOSLanguage>(x => x.Code.ToLower() == model.Code.ToLower() && x.ItemId != model.ItemId).ToList();
            return list == null || list.Count == 0;
        }

        private bool NameAlreadyExists(NorderoOfficeSetting model)
        {
            if (model.Name == null) return true;
            var list = _validationRepository.GetItems<NorderoOfficeSetting>(x => x.Name.ToLower() == model.Name.ToLower() && x.ItemId != model.ItemId).ToList();
            return list == null || list.Count == 0;
        }

        private bool NameAlreadyExists(NorderoOfficeReleaseChannel model)
        {
            if (model.Name == null) return true;
            var list = _validationRepository.GetItems<NorderoOfficeReleaseChannel>(x => x.Name.ToLower() == model.Name.ToLower() && x.ItemId != model.ItemId).ToList();
            return list == null || list.Count == 0;
        }

        private bool NameAlreadyExists(NorderoOfficeBitness model)
        {
            if (model.Name == null) return true;
            var list = _validationRepository.GetItems<NorderoOfficeBitness>(x => x.Name.ToLower() == model.Name.ToLower() && x.ItemId != model.ItemId).ToList();
            return list == null || list.Count == 0;
        }

        /// <summary>
        /// Unlike the other overloads, this one trims the name before querying, so " x64 " is
        /// compared as "x64".
        /// </summary>
        private bool NameAlreadyExists(NorderoOSBitness model)
        {
            if (model.Name == null) return true;
            // Assigns the trimmed value back to the entity under validation, so the caller sees
            // the trimmed Name after validation whether or not the rule passes. Stored names are
            // not trimmed in the comparison, so "x64" matches a stored "X64" but not a stored "x64
            // ".
            model.Name = model.Name.Trim();
            var list = _validationRepository.GetItems<NorderoOSBitness>(x => x.Name.ToLower() == model.Name.ToLower() && x.ItemId != model.ItemId).ToList();
            return list == null || list.Count == 0;
        }

        private bool NameAlreadyExists(NorderoOfficeVersion model)
        {
            if (model.Name == null) return true;
            var list = _validationRepository.GetItems<NorderoOfficeVersion>(x => x.Name.ToLower() == model.Name.ToLower() && x.ItemId != model.ItemId).ToList();
            return list == null || list.Count == 0;
        }

        private bool NameAlreadyExists(NorderoEnvDeploymentSystemSetting model)
        {
            if (model.Name == null) return true;
            var list = _validationRepository.GetItems<NorderoEnvDeploymentSystemSetting>(x => x.Name.ToLower() == model.Name.ToLower() && x.ItemId != model.ItemId).ToList();
            return list == null || list.Count == 0;
        }

        private bool NameAlreadyExists(NorderoProductVendorSetting model)
        {
            if (model.Name == null) return true;
            var list = _validationRepository.GetItems<NorderoProductVendorSetting>(x => x.Name.ToLower() == model.Name.ToLower() && x.ItemId != model.ItemId).ToList();
            return list == null || list.Count == 0;
        }

        private bool NameAlreadyExists(NorderoVendorPackageSetting model)
        {
            if (model.Name == null) return true;
            var list = _validationRepository.GetItems<NorderoVendorPackageSetting>(x => x.Name.ToLower() == model.Name.ToLower() && x.ItemId != model.ItemId).ToList();
            return list == null || list.Count == 0;
        }

        private bool NameAlreadyExists(NorderoSetupTechnologySetting model)
        {
            if (model.Name == null) return true;
            var list = _validationRepository.GetItems<NorderoSetupTechnologySetting>(x => x.Name.ToLower() == model.Name.ToLower() && x.ItemId != model.ItemId).ToList();
            return list == null || list.Count == 0;
        }

        /// <summary>
        /// Returns true when the name is unused, so it has the same meaning as the
        /// NameAlreadyExists overloads, despite its name.
        /// </summary>
        private bool NameDoesNotExists(NorderoResourceDeploymentPerUser model)
        {
            if (model.Name == null) return true;
            var list = _validationRepository.GetItems<NorderoResourceDeploymentPerUser>(x => x.Name.ToLower() == model.Name.ToLower() && x.ItemId != model.ItemId).ToList();
            return list == null || list.Count == 0;
        }

        /// <summary>
        /// The client-type counterpart of the overload above: a null Name passes, and any other
        /// record of this type with the same name ignoring case and a different ItemId makes it
        /// fail.
        /// </summary>
        private bool NameDoesNotExists(NorderoClientType model)
        {
            if (model.Name == null) return true;
            var list = _validationRepository.GetItems<NorderoClientType>(x => x.Name.ToLower() == model.Name.ToLower() && x.ItemId != model.ItemId).ToList();
            return list == null || list.Count == 0;
        }
        #endregion
    }
}
