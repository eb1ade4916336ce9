/*
 * Validates Connection entities against the repository and the current security context. The
 * parent ID must be an existing User equal to the logged-in UserId. The child must be a
 * BusinessFile tagged "Business-File", and the repository's HasAParent check with tag
 * "Business-File-Of-File" must pass. No connection tagged "File-In-User-Wishlist" may already join
 * the two. IsSatisfiedby returns every failure found.
 */
using System;
using System.Linq;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.Security;
using Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService;
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;


namespace TagValidators
{
    public class TBVTemplate : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public TBVTemplate(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // Each RuleFor holds a single Must, so Cascade(CascadeMode.Stop) stops nothing across
            // rules: all five checks run, and each failing one adds its own message.
            When(model => model.GetType() == typeof(Connection), () =>
            {
                RuleFor(model => ((Connection)model).ParentEntityID).Cascade(CascadeMode.Stop).Must(BeAnExistingUser).WithMessage("User should be an existing one");
                RuleFor(model => ((Connection)model).ChildEntityID).Cascade(CascadeMode.Stop).Must(BeAnExistingBusinessFile).WithMessage("BusinessFile Must exist with tag \"Business-File\"");
                RuleFor(model => ((Connection)model).ChildEntityID).Cascade(CascadeMode.Stop).Must(BeLoggedIn).WithMessage("User Must Be logged in");
                RuleFor(model => ((Connection)model).ParentEntityID).Cascade(CascadeMode.Stop).Must(HaveACorresPondingFile).WithMessage("Business file does not have a corresponding file with tag \"Business-File-Of-File\"");
                RuleFor(model => ((Connection)model).ParentEntityID).Cascade(CascadeMode.Stop).Must(NotBeConnected).WithMessage("Connection already exists");
            });

        }
        private bool BeAnExistingBusinessFile(string childEntityID)
        {
             // A missing item or null Tags fails the check; the explicit cast requires the
             // repository to return a BusinessFile or null.
             var businessFile = (BusinessFile)validationRepository.GetFullItemById(childEntityID, "BusinessFile", typeof(BusinessFile));

             return businessFile is not null && businessFile.Tags is not null &&  businessFile.Tags.Contains("Business-File");
            
        } 
        private bool BeAnExistingUser(string parentEntityID)
        {
             var user = validationRepository.GetFullItemById(parentEntityID, "User", typeof(User));

             return user is not null;
            
        }
        /// <summary>
        /// The two-argument Must overload passes the whole entity, which the When guard has already
        /// proven to be a Connection, so the as-cast is not null.
        /// </summary>
        private bool NotBeConnected(EntityBase arg1, string arg2)
        {
            var connection = arg1 as Connection;

            // Example: if the repository already holds a connection between the same parent and
            // child tagged "File-In-User-Wishlist", this returns false and "Connection already
            // exists" is reported.
            return !validationRepository.IsConnectionWithTagsExists(connection.ParentEntityName, connection.ParentEntityID, connection.ChildEntityName, connection.ChildEntityID, new string[]{"File-In-User-Wishlist"});
        }

        /// <summary>
        /// Uses the connection's ParentEntityID rather than the property value passed in and
        /// requires it to equal the current security context's UserId.
        /// </summary>
        private bool BeLoggedIn(EntityBase arg1, string arg)
        {
            var connection = arg1 as Connection;
            if (connection is not null)
                return connection.ParentEntityID.Equals(siteToken.GetSecurityContext().UserId);
            return false;
        }

        private bool HaveACorresPondingFile(EntityBase entity, string parentEntityID)
        {
            var connection = entity as Connection;
            return validationRepository.HasAParent("BusinessFile", connection.ChildEntityID, "File", new string[]{"Business-File-Of-File"});
        }

        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
