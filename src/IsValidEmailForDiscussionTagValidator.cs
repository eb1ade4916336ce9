/*
 * Rejects a Connection whose child comment was written under an email that is not among the parent
 * discussion's subscribers. The constructor registers one FluentValidation rule that applies only
 * when the entity's runtime type is exactly Connection. IsSatisfiedby runs that rule through the
 * base Validate, which calls IsEmailValid and its two repository lookups.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.Alfred;

namespace TagValidators;

public class IsValidEmailForDiscussionTagValidator : ITagSpecificValidator
{
    private readonly IValidationRepository validationRepository;
    private readonly ISecurityContextProvider siteToken;

    public IsValidEmailForDiscussionTagValidator(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
    {
        this.validationRepository = validationRepository;
        this.siteToken = siteToken;
        When(model => model.GetType() == typeof(Connection), () =>
        {
            RuleFor(model => (Connection)model)
                .Cascade(CascadeMode.Stop)
                .Must(IsEmailValid)
                .WithMessage("COMMENT.INVALID_EMAIL");
        });
    }

    /// <summary>
    /// Loads the parent by ParentEntityID as a Discussion and the child by ChildEntityID as a
    /// Comment. It passes only when the discussion's Subscribers contain the comment's Email.
    /// </summary>
    private bool IsEmailValid(Connection arg)
    {
        var discussion = (Discussion)validationRepository.GetFullItemById(arg.ParentEntityID, "Discussion", typeof(Discussion));
        var comment = (Comment)validationRepository.GetFullItemById(arg.ChildEntityID, "Comment", typeof(Comment));
        return discussion.Subscribers.Contains(comment.Email);
    }

    public override FluentValidation.Results.ValidationResult IsSatisfiedby(EntityBase entity)
    {
        return base.Validate(entity);
    }
}
