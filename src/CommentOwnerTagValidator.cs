/*
 * Checks a Connection that marks a person (child) as the owner of a comment post (parent). The
 * constructor registers five rules for connections: the parent exists as a Post, the child exists
 * as a Person, the Person record was created by the current user, the post and the Person record
 * share a creator and the post carries the "Comment" tag, and no "Comment-Owner" link already
 * joins the pair. Several rules load the same post or person on their own, so one validation
 * queries the repository more than once for each entity. IsSatisfiedby returns the combined
 * FluentValidation result.
 */
using System.Linq;
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.Infrastructure;

namespace TagValidators
{
    public class CommentOwnerTagValidator : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public CommentOwnerTagValidator(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // The match is on the exact runtime type, so subclasses of Connection skip every rule.
            When(model => model.GetType() == typeof(Connection), () =>
            {
                RuleFor(model => ((Connection)model).ParentEntityID).Cascade(CascadeMode.Stop)
                .Must(BeAnExistingPost).WithMessage("Post Must exist with \"Post\" or \"Comment\" tag");
                RuleFor(model => ((Connection)model).ChildEntityID).Cascade(CascadeMode.Stop)
                .Must(BeAnExistingPerson).WithMessage("Person Must exist");
                RuleFor(model => ((Connection)model).ChildEntityID).Cascade(CascadeMode.Stop)
                .Must(BeLoggedIn).WithMessage("Person Must Be logged in");
                RuleFor(model => ((Connection)model).ParentEntityID).Cascade(CascadeMode.Stop)
                .Must(ContainPostOrCommentTag).WithMessage("Post is not found or post is not created by the refered person or post doesn't contain \"Comment\" tag");
                RuleFor(model => ((Connection)model).ParentEntityID).Cascade(CascadeMode.Stop)
                .Must(NotBeConnected).WithMessage("Connection already exists");
            });
        }
        /// <summary>
        /// This checks existence only; the owner check comes later, in BeLoggedIn.
        /// </summary>
        private bool BeAnExistingPerson(string childEntityID)
        {
            var entity = validationRepository.GetFullItemById(childEntityID, "Person", typeof(Person));

            return entity is not null;
        }

        /// <summary>
        /// Tags are not checked here, so a post that exists but lacks the "Comment" tag passes this
        /// rule and fails ContainPostOrCommentTag.
        /// </summary>
        private bool BeAnExistingPost(string parentEntityID)
        {
            var entity = validationRepository.GetFullItemById(parentEntityID, "Post", typeof(Post));

            return entity is not null;
        }
        /// <summary>
        /// Ownership is matched through the creator of the Person record, not the person's ID. For
        /// example, if user U created both the person and a post tagged "Comment", the rule passes;
        /// if the same post is tagged only "Post", it fails.
        /// </summary>
        private bool ContainPostOrCommentTag(EntityBase entity, string arg2)
        {
            var connectionEntity = entity as Connection;
            var parentEntity = (Post)validationRepository.GetFullItemById(connectionEntity.ParentEntityID, "Post", typeof(Post));
            var childEntity = (Person)validationRepository.GetFullItemById(connectionEntity.ChildEntityID, "Person", typeof(Person));
            // If either entity is missing, the result is false, so a missing post gets a failure
            // here as well as from BeAnExistingPost.
            return parentEntity is not null && childEntity is not null
                ? (parentEntity.CreatedBy.Equals(childEntity.CreatedBy) && parentEntity.Tags != null && parentEntity.Tags.Contains("Comment"))
                : false;
        }
        /// <summary>
        /// This uses the two-argument Must overload so the lookup can read both entity names and
        /// both IDs from the whole connection.
        /// </summary>
        private bool NotBeConnected(EntityBase arg1, string arg2)
        {
            var entity = arg1 as Connection;
            // Duplicates are detected by the "Comment-Owner" tag, so a link between the same entities
            // under another tag does not block this one.
            return !validationRepository.IsConnectionWithTagsExists(entity.ParentEntityName, entity.ParentEntityID, entity.ChildEntityName, entity.ChildEntityID, new[] { "Comment-Owner" });
        }

        private bool BeLoggedIn(EntityBase arg1, string arg)
        {
            var entity = arg1 as Connection;
            // The person is loaded again here, separately from BeAnExistingPerson.
            var childEntity = (Person)validationRepository.GetFullItemById(entity.ChildEntityID, "Person", typeof(Person));
            // The Person record must have been created by the user in the current security
            // context, and a missing person fails.
            return childEntity is not null ? childEntity.CreatedBy.Equals(siteToken.GetSecurityContext().UserId) : false;
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
