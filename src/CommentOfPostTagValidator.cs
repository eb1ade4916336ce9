/*
 * Checks a Connection that links a comment post (child) to the post it comments on (parent) before
 * the connection is accepted. The constructor registers four rules on the connection's IDs: the
 * parent must be a Post tagged "Post", the child must be a Post tagged "Comment", the child post
 * must have been created by the current user, and no "Comment-Of-Post" connection may already join
 * the same pair. IsSatisfiedby runs these rules through FluentValidation and returns every failure
 * in one result.
 */
using System.Linq;
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.Infrastructure;

namespace TagValidators
{
    public class CommentOfPostTagValidator : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public CommentOfPostTagValidator(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // The runtime type must be exactly Connection, so a subclass of Connection gets none
            // of these rules.
            When(model => model.GetType() == typeof(Connection), () =>
            {
                // CascadeMode.Stop only halts later validators inside this one rule chain, and
                // each chain here has a single predicate.
                RuleFor(model => ((Connection)model).ParentEntityID).Cascade(CascadeMode.Stop)
                .Must(BeAnExistingPost).WithMessage("Main Post Must exist with tag \"Post\"");
                RuleFor(model => ((Connection)model).ChildEntityID).Cascade(CascadeMode.Stop)
                .Must(BeAnExistingPostWithCommentTag).WithMessage("Comment Post Must exist with tag \"Comment\"");
                RuleFor(model => ((Connection)model).ChildEntityID).Cascade(CascadeMode.Stop)
                .Must(BeLoggedIn).WithMessage("Person Must Be logged in");
                RuleFor(model => ((Connection)model).ParentEntityID).Cascade(CascadeMode.Stop)
                .Must(NotBeConnected).WithMessage("Connection already exists");
            });
        }
        private bool BeAnExistingPost(string parentEntityID)
        {
            // The lookup asks for entity name "Post" as type Post, and the cast expects either a
            // Post or null back.
            var entity = (Post)validationRepository.GetFullItemById(parentEntityID, "Post", typeof(Post));

            // A missing post or a null tag list makes the rule fail instead of throwing.
            return entity is not null && entity.Tags != null && entity.Tags.Contains("Post");
        }
        private bool BeAnExistingPostWithCommentTag(string childEntityID)
        {
            var entity = (Post)validationRepository.GetFullItemById(childEntityID, "Post", typeof(Post));

            return entity is not null && entity.Tags != null && entity.Tags.Contains("Comment");
        }
        private bool NotBeConnected(EntityBase arg1, string arg2)
        {
            var entity = arg1 as Connection;
            // Only an existing connection tagged "Comment-Of-Post" between these same names and
            // IDs counts as a duplicate.
            return !validationRepository.IsConnectionWithTagsExists(entity.ParentEntityName, entity.ParentEntityID, entity.ChildEntityName, entity.ChildEntityID, new[] { "Comment-Of-Post" });
        }
        private bool BeLoggedIn(EntityBase arg1, string arg)
        {
            // This overload gets the whole entity, so the child ID is read from the connection and
            // the post is loaded a second time.
            var entity = arg1 as Connection;
            var childEntity = (Post)validationRepository.GetFullItemById(entity.ChildEntityID, "Post", typeof(Post));
            // Ownership check: the comment post's CreatedBy must equal the UserId of the current
            // security context, and a missing post fails.
            return childEntity is not null ? childEntity.CreatedBy.Equals(siteToken.GetSecurityContext().UserId) : false;
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
