/*
 * Validates a SurveyAnswer with FluentValidation rules that are registered in the constructor and
 * run through IsSatisfiedby. Each property gets its own rule chain. Most checks are format and
 * value checks that call the shared helper classes. PersonId is the one check that reaches the
 * repository: it confirms that a Person record exists. Because every chain stops at its first
 * failure, a failing property reports one message, while the other properties are still checked.
 */
using FluentValidation;
using Microsoft.Extensions.Logging;
using Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService;
using Dalsalix.Ecap.Entities.PrimaryEntities.SLSN;
using Dalsalix.Ecap.Entities.PrimaryEntities.StorageService;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;


namespace TagValidators
{
    public class IsASurveyAnswer : ITagSpecificValidator<SurveyAnswer>
    {
    
        private readonly IValidationRepository validationRepository;
        private readonly ILogger<IsASurveyAnswer> ecapLogger;
        private readonly ISecurityContextProvider siteToken;


        public IsASurveyAnswer(IValidationRepository validationRepository, ILogger<IsASurveyAnswer> ecapLogger, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.ecapLogger = ecapLogger;
            this.siteToken = siteToken;

            // The rules apply only when the runtime type is exactly SurveyAnswer, so an instance
            // of a derived type gets none of them.
            When(model => model.GetType() == typeof(SurveyAnswer), () =>
            {
                // With CascadeMode.Stop, the repository lookup in IsPersonExist runs only after
                // the id has passed the required, string and GUID checks. A malformed id therefore
                // never reaches the repository.
                RuleFor(p => p.PersonId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_GUID_STRING")
                    .Must(IsPersonExist).WithMessage("ERR_MSG_INVALID_PERSONID");
                RuleFor(p => p.Type).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(DataValidationHelper.IsRiskProfile).WithMessage("ERR_MSG_NOT_RISKPROFILE");

                RuleFor(p => p.QuestionKey).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(DataValidationHelper.IsValidRiskProfileQuestion).WithMessage("ERR_MSG_INVALID_QUESTION_KEY");

                // The second check reads QuestionKey from the whole entity, so an answer is judged
                // against its own question. This chain is separate from the QuestionKey chain, so
                // it still runs when QuestionKey has failed.
                RuleFor(p => p.Answer).Cascade(CascadeMode.Stop).Must(DataValidationHelper.IsValidArray).WithMessage("ERR_MSG_REQUIRED")
                    .Must((SurveyAnswer p, string[] context) => DataValidationHelper.IsRiskProfileAnswerExist(p.QuestionKey, p.Answer))
                    .WithMessage("ERR_MSG_INVALID_ANSWER");

                RuleFor(p => p.AnswerType).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(DataValidationHelper.IsValidRiskProfileAnswerType).WithMessage("ERR_MSG_INVALID_ANSWER_TYPE");

                // Weight is only checked as a present string. Its value is not checked against any
                // range here.
                RuleFor(p => p.Weight).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                     .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING");

                RuleFor(p => p.GroupKey).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(DataValidationHelper.IsValidRiskProfileGroupKey).WithMessage(
                        "ERR_MSG_INVALID_GROUP_KEY");

            });
        }
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {

            var securityContext = siteToken.GetSecurityContext();
            if (securityContext.UserId == null)
            {
                return false;
            }

            return true;
           
        }

        /// <summary>
        /// Runs every rule registered in the constructor and returns all failures as one result.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(SurveyAnswer entity)
        {
            return this.Validate(entity);
        }

        /// <summary>
        /// Looks up the id under the "Person" name. The "as" cast turns both a missing record and a
        /// record of another type into null, and either case fails validation.
        /// </summary>
        private bool IsPersonExist(string personId)
        {
            var person = validationRepository.GetFullItemById(personId, "Person", typeof(Person)) as Person;

            return person != null;
        }
      
        private bool IsFileExist(string[] fileIds)
        {
            int foundCount = 0;
            foreach (var fileId in fileIds)
            {
                var file = validationRepository.GetFullItemById(fileId, "File", typeof(Dalsalix.Ecap.Entities.PrimaryEntities.StorageService.File)) as Dalsalix.Ecap.Entities.PrimaryEntities.StorageService.File;
                if (file != null)
                {
                    foundCount++;
                }
            }

            if (fileIds.Length == foundCount)
            {
                return true;
            }
            return false;
        }
      
    }
}
