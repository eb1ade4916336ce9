/*
 * Checks a CandidateJobInterest for the job-interested case. The constructor registers rules
 * requiring Candidate, Job and HasInterested, plus a custom rule over Tags. IsSatisfiedby returns
 * the ValidationResult from Validate.
 */
using FluentValidation.Results;
using FluentValidation;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Zalvalor.Entities.PrimaryEntities.MCG;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace TagValidators;
public class IsAJobInterested : ITagSpecificValidator<CandidateJobInterest>
{
    private readonly IValidationRepository validationRepository;
    private readonly ISecurityContextProvider siteToken;
    public IsAJobInterested(IValidationRepository validationRepository,
                        ISecurityContextProvider  siteToken)
    {
         this.validationRepository = validationRepository;
        this.siteToken = siteToken;
       RuleFor(model=>model.Candidate).NotEmpty().WithMessage("ERRORS.REQUIRED");
         RuleFor(model=>model.Job).NotEmpty().WithMessage("ERRORS.REQUIRED");
        // As with the other required fields, NotEmpty also rejects the property type's default
        // value.
        RuleFor(model => model.HasInterested).NotEmpty().WithMessage("ERRORS.REQUIRED");
        RuleFor(model=>model).Cascade(FluentValidation.CascadeMode.Stop).Custom((model,context)=>{
            // The branches form one if/else-if/else chain, so a null list gives exactly one
            // REQUIRED failure. An empty list reaches the final else with the same single failure.
            if (model.Tags == null)
            {
                context.AddFailure("ERRORS.REQUIRED");
            }

            
            //RULE FOR MANDATORY TAG
            else if (model.Tags != null && model.Tags.Any())
            {
                foreach(string tag in model.Tags)
                {                  
                    // A null or empty tag adds both REQUIRED and NOT_VALID_TAG, because neither is
                    // in the allowed list.
                    if (string.IsNullOrEmpty(tag))
                    {
                        context.AddFailure( "ERRORS.REQUIRED");
                    }
                    if (!isAValidTag(tag))
                    {
                        context.AddFailure("ERRORS.NOT_VALID_TAG");
                    }
                }
            }
            else
            {
                context.AddFailure("ERRORS.REQUIRED");
            }
            return;

        });
    }

    private bool isAValidTag(string tag)
    {       
        // These are the same three names the candidate-viewed validator accepts. Matching is exact
        // and case-sensitive.
        return new List<string>() { "Is-A-Job-Interested" , "Is-A-Candidate-Viewed" , "Is-A-Candidate-Contacted" }.Contains(tag);
    }
    public override ValidationResult IsSatisfiedby(CandidateJobInterest entity)
    {
        return Validate(entity);
    }


}
