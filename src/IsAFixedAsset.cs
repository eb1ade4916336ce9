/*
 * Validates a FixedAsset: the constructor registers FluentValidation rules and IsSatisfiedby runs
 * them through Validate, returning the result. Each rule chain stops at its first failure, so the
 * repository lookups in IsPersonExist and IsFileExist run only after the format checks on the same
 * field pass. Optional fields are checked only when present: a date with a value, a number that is
 * not NaN, non-empty text or a non-null file list. The login check reads the current security
 * context from the injected provider.
 */
using Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService;
using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;
using File = Dalsalix.Ecap.Entities.PrimaryEntities.StorageService.File;
using System;
using ObvaRen.Genesis.Framework.PDS.Entity;
using FluentValidation;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.Infrastructure;
using Microsoft.Extensions.Logging;
using System.Security.Cryptography;
using System.Net.Mail;
using Newtonsoft.Json;
namespace TagValidators
{
    public class IsAFixedAsset : ObvaRen.Genesis.Framework.PDS.TagValidator.ITagSpecificValidator<Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX.FixedAsset>
    {
        private readonly ObvaRen.Genesis.Framework.PDS.TagValidator.IValidationRepository validationRepository;
        private readonly ILogger<IsAFixedAsset> ecapLogger;
        private readonly ISecurityContextProvider siteToken;

        public IsAFixedAsset(ObvaRen.Genesis.Framework.PDS.TagValidator.IValidationRepository validationRepository, ILogger<IsAFixedAsset> ecapLogger,ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.ecapLogger = ecapLogger;
            this.siteToken = siteToken;
            // The match is on the exact runtime type, so an instance of a subclass of FixedAsset
            // skips every rule below.
            When(model => model.GetType() == typeof(Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX.FixedAsset), () => {
                // This chain is attached to Name, but its predicate ignores the value and only
                // checks the security context, so a logged-out caller gets YOU_ARE_NOT_LOGGED_IN
                // even when Name itself is valid.
                RuleFor(model => model.Name).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("YOU_ARE_NOT_LOGGED_IN");              
                // The checks run in order: required, then string, then GUID format, then a
                // repository lookup. Because the cascade stops at the first failure, the lookup
                // only sees well-formed GUIDs.
                RuleFor(p => p.PersonId).Cascade(CascadeMode.Stop).NotEmpty().WithMessage("ERR_MSG_REQUIRED")
            .Must(p => ValidatorHelpers.IsString(p)).WithMessage("ERR_MSG_STRING")
            .Must(p => ValidatorHelpers.IsValidGuid(p)).WithMessage("ERR_MSG_GUID_STRING")
            .Must(IsPersonExist).WithMessage("ERR_MSG_INVALID_PERSONID");                  
                RuleFor(p => p.Name).Cascade(CascadeMode.Stop).NotEmpty().WithMessage("ERR_MSG_REQUIRED").Must(p => ValidatorHelpers.IsString(p)).WithMessage("ERR_MSG_STRING")
                .Must(p => ValidatorHelpers.IsLengthMinOne(p)).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                .Must(p => ValidatorHelpers.IsLengthMaxFifty(p)).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");
                RuleFor(p => p.Type).Cascade(CascadeMode.Stop).NotEmpty().WithMessage("ERR_MSG_REQUIRED").Must(p => ValidatorHelpers.IsString(p)).WithMessage("ERR_MSG_STRING").Must(p => DataValidationHelper.IsValidAssetType(p)).WithMessage("ERR_MSG_INVALID_FIXED_ASSET_TYPE");
                RuleFor(p => p.Ownership).Cascade(CascadeMode.Stop).NotEmpty().WithMessage("ERR_MSG_REQUIRED").Must(p => ValidatorHelpers.IsString(p)).WithMessage("ERR_MSG_STRING").Must(p => DataValidationHelper.IsValidOwnerShip(p)).WithMessage("ERR_MSG_INVALID_OWNERSHIP");
               
               // The range check takes the whole model and reads AssetValue from it, limiting the
               // value to 0 through 99999999.0.
               RuleFor(p => p.AssetValue).Cascade(CascadeMode.Stop).NotEmpty().WithMessage("ERR_MSG_REQUIRED").Must(p => ValidatorHelpers.IsValidDouble(p)).WithMessage("ERR_MSG_DOUBLE").Must((p, context) => DataValidationHelper.Between(p.AssetValue, 0, 99999999.0, true)).WithMessage("ERR_MSG_VALUE_BETWEEN_ZERO_TO_EIGHT_DIGIT");              
                // AssetValueDate is nullable, and a null date skips these rules entirely.
                When(p=>p.AssetValueDate.HasValue, () => {            
                RuleFor(p => p.AssetValueDate).Cascade(CascadeMode.Stop).NotEmpty().WithMessage("ERR_MSG_REQUIRED").Must(p => ValidatorHelpers.IsValidDateTime(p)).WithMessage("ERR_MSG_VALID_DATE");
                });
                // NaN marks CurrentValue as not supplied. Any other value goes through the same
                // chain and range as AssetValue.
                When(p=>!double.IsNaN(p.CurrentValue), () => {
                RuleFor(p => p.CurrentValue).Cascade(CascadeMode.Stop).NotEmpty().WithMessage("ERR_MSG_REQUIRED").Must(p => ValidatorHelpers.IsValidDouble(p)).WithMessage("ERR_MSG_DOUBLE").Must((p, context) => DataValidationHelper.Between(p.CurrentValue, 0, 99999999.0, true)).WithMessage("ERR_MSG_VALUE_BETWEEN_ZERO_TO_EIGHT_DIGIT");                        
                });
                When(p=>!double.IsNaN(p.DueAmount), () => {
                RuleFor(p => p.DueAmount).Cascade(CascadeMode.Stop).NotEmpty().WithMessage("ERR_MSG_REQUIRED").Must(p => ValidatorHelpers.IsValidDouble(p)).WithMessage("ERR_MSG_DOUBLE").Must((p, context) => DataValidationHelper.Between(p.DueAmount, 0, 99999999.00, true)).WithMessage("ERR_MSG_VALUE_BETWEEN_ZERO_TO_EIGHT_DIGIT");
                });
                // Because this runs only for non-empty text, NotEmpty and the minimum-length check
                // cannot fail here, so in practice only the maximum length applies.
                When(p=>!string.IsNullOrEmpty(p.Description), () => {
                RuleFor(p => p.Description).Cascade(CascadeMode.Stop).NotEmpty().WithMessage("ERR_MSG_REQUIRED").Must(p => ValidatorHelpers.IsLengthMinOne(p)).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                .Must(p => ValidatorHelpers.IsLengthMaxTwentyFiveHundred(p)).WithMessage("ERR_MSG_MAX_LENGTH_TWENTY_FIVE_HUNDRED");
                });
                // Empty Notes are skipped, but a supplied note shorter than ten characters, say
                // five, fails with ERR_MSG_MIN_LENGTH_TEN.
                When(p=>!string.IsNullOrEmpty(p.Notes), () => {
                RuleFor(p => p.Notes).Cascade(CascadeMode.Stop).NotEmpty().WithMessage("ERR_MSG_REQUIRED").Must(p => ValidatorHelpers.IsLengthMinTen(p)).WithMessage("ERR_MSG_MIN_LENGTH_TEN")
                .Must(p => ValidatorHelpers.IsLengthMaxTwoFifty(p)).WithMessage("ERR_MSG_MAX_LENGTH_TWO_FIFTY");
                });
                // A null FileId skips every file check.
                When(p=>p.FileId !=null,()=>{
                RuleFor(p => p.FileId).Cascade(CascadeMode.Stop).Must(p => ValidatorHelpers.IsValidArray(p)).WithMessage("ERR_MSG_ARRAY")
                .Must(p => ValidatorHelpers.IsValidGuidArray(p)).WithMessage("ERR_MSG_GUID_ARRAY")
                .Must(IsFileExist).WithMessage("ERR_MSG_INVALID_FILEID");                
                });
            });
        }

        
        /// <summary>
        /// FluentValidation passes both the model and the Name value to this predicate, and neither
        /// is used.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2) {
     
            
                var securityContext=siteToken.GetSecurityContext();
                // Only a null UserId counts as not logged in.
                if(securityContext.UserId==null){
                    return false;
                }
                return true;
            
         }


        /// <summary>
        /// This is the entry point callers use, and it returns the full result with every failed
        /// rule.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX.FixedAsset entity)      
        {
            return Validate(entity);
        }        
        private bool IsPersonExist(string personId) {
            // Any non-null result from the "Person" lookup counts as existing.
            var person = validationRepository.GetFullItemById(personId, "Person", typeof(Person));
            if (person == null) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Each id is a separate repository call. The method returns true only if every id
        /// resolves, so an empty array gives 0 == 0 and passes, and ["a","a"] with "a" present
        /// gives a count of 2 against a length of 2 and also passes.
        /// </summary>
        private bool IsFileExist(string[] fileIds) {
            int count=0;
            foreach (var fileId in fileIds)
            {
            var file = validationRepository.GetFullItemById(fileId, "File", typeof(File));
            if (file != null)
            {
                count++;
            }
            }           
            if (fileIds.Length != count) {
                return false;
            }
            return true;
        }
    }
}
