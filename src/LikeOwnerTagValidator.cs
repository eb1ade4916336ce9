/*
 * Checks a Connection that records a like of a post by its owner. Rules are registered only when
 * the validated object's runtime type is exactly Connection, so any other EntityBase yields an
 * empty, passing result. Five independent rules each look up data through the repository. The
 * parent post must exist and carry a "Post" or "Comment" tag. The child person must exist and must
 * have been created by the current security-context user. No connection tagged "Like-Owner" may
 * already join the same two entities. Each rule holds one check, so all failing rules report
 * together.
 */
using FluentValidation;
using FluentValidation.Results;
using Newtonsoft.Json;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using System;
using System.Linq;

namespace TagValidators
{
    public class LikeOwnerTagValidator : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public LikeOwnerTagValidator(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // The GetType equality excludes subclasses of Connection. The casts to Connection in
            // AddConnectionRules and in the predicates rely on this guard.
            When(model => model.GetType() == typeof(Connection), AddConnectionRules);

        }


        private bool BeAnExistingPerson(string childEntityID)
        {
            var person = (Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService.Person)validationRepository.GetFullItemById(childEntityID, "Person", typeof(Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService.Person));
            return person != null;
        }

        private bool BeAnExistingPost(string parentEntityID)
        {
            var post = (Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService.Post)validationRepository.GetFullItemById(parentEntityID, "Post", typeof(Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService.Post));
            return post != null;
        }

        /// <summary>
        /// This uses the two-argument Must form: entity is the whole model and arg2 is the
        /// ParentEntityID being validated. The post is reloaded from connection.ParentEntityID.
        /// Tags are searched with LINQ Contains, so a post tagged ["Comment"] passes and a post
        /// with null Tags fails.
        /// </summary>
        private bool ContainPostOrCommentTag(EntityBase entity, string arg2)
        {
            var connection = (Connection)entity;
            var post = (Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService.Post)validationRepository.GetFullItemById(connection.ParentEntityID, "Post", typeof(Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService.Post));
            var person = (Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService.Person)validationRepository.GetFullItemById(connection.ChildEntityID, "Person", typeof(Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService.Person));
            if (post != null && post.Tags != null && (post.Tags.Contains("Post") || post.Tags.Contains("Comment")))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private bool NotBeConnected(EntityBase arg1, string arg2)
        {
            var connection = (Connection)arg1;
            // Returns false when an existing connection with the same parent and child names and
            // ids already carries the "Like-Owner" tag, which blocks a duplicate like.
            if (validationRepository.IsConnectionWithTagsExists(connection.ParentEntityName, connection.ParentEntityID, connection.ChildEntityName, connection.ChildEntityID, new string[] { "Like-Owner" }))
            {
                return false;
            }

            return true;
        }
        private bool BeLoggedIn(EntityBase arg1, string arg)
        {
            var connection = (Connection)arg1;
            var person = (Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService.Person)validationRepository.GetFullItemById(connection.ChildEntityID, "Person", typeof(Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService.Person));
            if (person != null)
            {
                // Passes only when the person record's CreatedBy equals the current user's id from
                // the security context.
                return person.CreatedBy.Equals(siteToken.GetSecurityContext().UserId);
            }
            return false;
        }
        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }

        private void AddConnectionRules()
        {

            // Each RuleFor below is separate and holds one Must, so Cascade.Stop never skips a
            // later rule. A missing post, for instance, fails both this rule and the tag rule, and
            // every rule queries the repository again.
            RuleFor(model => ((Connection)model).ParentEntityID)
                    .Cascade(CascadeMode.Stop)
                    .Must(BeAnExistingPost)
                    .WithMessage("Post Must exist with \"Post\" or \"Comment\" tag");

            RuleFor(model => ((Connection)model).ChildEntityID)
                    .Cascade(CascadeMode.Stop)
                    .Must(BeAnExistingPerson)
                    .WithMessage("Person Must exist");

            RuleFor(model => ((Connection)model).ChildEntityID)
                    .Cascade(CascadeMode.Stop)
                    .Must(BeLoggedIn)
                    .WithMessage("Person Must Be logged in");

            RuleFor(model => ((Connection)model).ParentEntityID)
                .Cascade(CascadeMode.Stop)
                .Must(ContainPostOrCommentTag)
                .WithMessage("Post is not found or post doesn't contain \"Post\" tag or post doesn't contain \"Comment\" tag");

            RuleFor(model => ((Connection)model).ParentEntityID)
                .Cascade(CascadeMode.Stop)
                .Must(NotBeConnected)
                .WithMessage("Connection already exists");


        }
    }
}
