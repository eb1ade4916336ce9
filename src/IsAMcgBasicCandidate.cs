/*
 * Checks an McgCandidate as a basic candidate profile. The constructor registers rules requiring
 * UserId, Email, FirstName, LastName and Language. UserId must also match an existing User record,
 * and the current security context must carry a user id. A custom rule requires a non-empty Tags
 * list drawn from five profile-stage names. IsSatisfiedby runs these rules through Validate and
 * returns the result.
 */
using FluentValidation.Results;
using FluentValidation;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Zalvalor.Entities.PrimaryEntities.MCG;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using Dalsalix.Zalvalor.Entities.PrimaryEntities.Security;

namespace TagValidators;
public class IsAMcgBasicCandidate : ITagSpecificValidator<McgCandidate>
{
    private readonly IValidationRepository validationRepository;
    private readonly ISecurityContextProvider siteToken;
    public IsAMcgBasicCandidate(IValidationRepository validationRepository,
                        ISecurityContextProvider  siteToken)
    {
         this.validationRepository = validationRepository;
         this.siteToken = siteToken;
        // The UserId chain applies NotEmpty, then the repository lookup, then the login check, and
        // each link reports its own error code.
        RuleFor(model=>model.UserId).NotEmpty().WithMessage("ERRORS.REQUIRED").Must(BeAnExistingUser).WithMessage("ERRORS.INVALID_USERID").Must(IsLoginUser).WithMessage("ERRORS.NOT_LOGGED_IN");
            RuleFor(model => model.Email).NotEmpty().WithMessage("ERRORS.REQUIRED");
            RuleFor(model => model.FirstName).NotEmpty().WithMessage("ERRORS.REQUIRED");
            RuleFor(model => model.LastName).NotEmpty().WithMessage("ERRORS.REQUIRED");
            RuleFor(model => model.Language).NotEmpty().WithMessage("ERRORS.REQUIRED");
             RuleFor(model=>model).Cascade(FluentValidation.CascadeMode.Stop).Custom((model,context)=>{
                 // A null list gives one REQUIRED failure. An empty list gives the same failure
                 // through the final else.
                 if (model.Tags == null)
            {
                context.AddFailure("ERRORS.REQUIRED");
            }

            
            //RULE FOR MANDATORY TAG
            else if (model.Tags != null && model.Tags.Any())
            {
                foreach(string tag in model.Tags)
                {                  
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

   private bool BeAnExistingUser(string userId)
    {
        // This passes when the repository returns at least one User whose ItemId equals the given
        // id.
        return validationRepository.GetItems<Dalsalix.Zalvalor.Entities.PrimaryEntities.Security.User>(x => userId == x.ItemId).Any();
    }
    private bool IsLoginUser(EntityBase arg1, string arg2)
    {
        // Both arguments are ignored. The check passes whenever the current security context has a
        // non-null UserId, without comparing it to the model's UserId.
        var securityContext = siteToken.GetSecurityContext();
        return securityContext.UserId != null ? true : false;
    }
    private bool isAValidTag(string tag)
    {       
        // Any tag outside these five exact names, including an empty one, adds NOT_VALID_TAG.
        return new List<string>() { "Is-A-Profile-Step-Three-Completed-Candidate" , "Is-A-Profile-Step-Two-Completed-Candidate" , "Is-A-Profile-Step-One-Completed-Candidate" , "Is-A-Basic-Candidate" , "Is-A-Candidate" }.Contains(tag);
    }
    public override ValidationResult IsSatisfiedby(McgCandidate entity)
    {
        return Validate(entity);
    }

}
