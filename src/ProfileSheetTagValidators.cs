/*
 * Checks a Candidate's profile sheet and its CurrentOrLastEmployer with FluentValidation. Every
 * field must be non-empty, and several string fields must also hold one of a fixed set of codes.
 * The Functions and Knowledge lists must hold two or three entries. All rules are registered once
 * in the constructor and run together when IsSatisfiedby calls Validate, which gathers every
 * failure into one result.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.JobPortal;
using Dalsalix.Ecap.Entities.PrimaryEntities.JobPortal;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    #pragma warning disable IDE1006 // Naming Styles

    public class ProfileSheetTagValidators : ITagSpecificValidator<Candidate>
    {
        private readonly IValidationRepository validationRepository;
        public ProfileSheetTagValidators(IValidationRepository validationRepository)
        {
            this.validationRepository = validationRepository;

            // This chain sets no cascade mode, unlike Functions and Knowledge. Whether
            // INVALID_WORK_PERMIT is also reported for an empty value therefore depends on the
            // validator's default cascade.
            base.RuleFor(model => model.ProfileSheet.WorkPermit).NotEmpty().WithMessage("WorkPermit_REQUIRED").Must(IsValidWorkPermit).WithMessage("INVALID_WORK_PERMIT");
            base.RuleFor(model => model.ProfileSheet.NoticePeriod).NotEmpty().WithMessage("NoticePeriod_REQUIRED");
            base.RuleFor(model => model.CurrentOrLastEmployer).NotEmpty().WithMessage("CurrentOrLastEmployer_REQUIRED");
            base.RuleFor(model => model.ProfileSheet.TargetSalaryRange).NotEmpty().WithMessage("TargetSalaryRange_REQUIRED");
            // NotEmpty rejects a null, empty or whitespace-only string. The salary is only checked
            // for presence here.
            base.RuleFor(model => model.ProfileSheet.MinimumSalaryString).NotEmpty().WithMessage("MinimumSalary_REQUIRED");
            base.RuleFor(model => model.ProfileSheet.Revenue).NotEmpty().WithMessage("Revenue_REQUIRED").Must(IsValidRevenue).WithMessage("INVALID_REVENUE");
            base.RuleFor(model => model.ProfileSheet.Leadership).NotEmpty().WithMessage("Leadership_REQUIRED").Must(IsValidLeadership).WithMessage("INVALID_LEADERSHIP");
            // CascadeMode.Stop ends the chain after a NotEmpty failure. IsValidFunctions therefore
            // never sees a null or empty list, which would make its Count call throw on null. For
            // example, one entry gives SELECT_ATLEAST_TWO_FUNCTIONS, and four entries give the
            // same message.
            base.RuleFor(model => model.ProfileSheet.Functions).Cascade(CascadeMode.Stop).NotEmpty().WithMessage("Functions_REQUIRED").Must(IsValidFunctions).WithMessage("SELECT_ATLEAST_TWO_FUNCTIONS");
            base.RuleFor(model => model.ProfileSheet.Knowledge).Cascade(CascadeMode.Stop).NotEmpty().WithMessage("Knowledge_REQUIRED").Must(IsValidKnowladges).WithMessage("SELECT_ATLEAST_TWO_KNOWLEDGE");
            base.RuleFor(model => model.ProfileSheet.PreferredWorkPlace).NotEmpty().WithMessage("PreferredWorkPlace_REQUIRED");
            base.RuleFor(model => model.ProfileSheet.PreferredCompanySize).NotEmpty().WithMessage("PreferredCompanySize_REQUIRED").Must(IsValidCompanySize).WithMessage("INVALID_COMPANYSIZE");
        }

        #region Custom Method

        /// <summary>
        /// List.Contains uses exact, case-sensitive string equality. "SME" passes, while "sme" or
        /// null fails.
        /// </summary>
        private bool IsValidCompanySize(string? arg)
        {
            var allowedValues = new List<string> { "SME", "ENTERPRISE" };
            return allowedValues.Contains(arg);
        }

        /// <summary>
        /// Accepts only counts of 2 or 3. For example, 3 entries pass and 1 or 4 fail. The rule's
        /// NotEmpty with Stop keeps null out.
        /// </summary>
        private bool IsValidKnowladges(List<string> arg)
        {
            if (arg.Count < 2 || arg.Count > 3)
            {
                return false;
            }

            return true;
        }
        private bool IsValidFunctions(List<string> arg)
        {
            if (arg.Count < 2 || arg.Count > 3)
            {
                return false;
            }

            return true;
        }
        private bool IsValidTargetSalary(ProfileSheet arg1, string arg2)
        {
            var allowedValues = new List<string> { "UP_TO_130k", "130k_TO_160k", "160k_TO_200k", "200k_TO_250k", "OVER_250k" };
            return allowedValues.Contains(arg2);
        }
        /// <summary>
        /// The value must equal one of the seven codes exactly. Any other casing or spelling fails.
        /// </summary>
        private bool IsValidWorkPermit(string arg2)
        {
            var allowedValues = new List<string> { "C_PERMANENT", "B_LIMITED_5", "B_LIMITED_1", "L_LESS_THEN_1", "G_CROSS_BORDER", "NO_REQUESTED", "NOT_NECESSARY" };
            return allowedValues.Contains(arg2);
        }
        private bool IsValidRevenue(string arg2)
        {
            var allowedValues = new List<string> { "A_0_TO_100K", "B_UPTO_15M", "C_OVER_15M" };
            return allowedValues.Contains(arg2);
        }
        private bool IsValidLeadership(string arg2)
        {
            var allowedValues = new List<string> { "A_0_M", "B_UPTO_20M", "C_OVER_20M" };
            return allowedValues.Contains(arg2);
        }

        #endregion Custom Method

        /// <summary>
        /// Runs all the constructor's rules on the candidate and returns every failure at once.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Candidate entity)
        {
            return base.Validate(entity);
        }
    }
}
