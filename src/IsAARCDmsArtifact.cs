/*
 * Validates a DmsArtifact with FluentValidation: the constructor keeps the repository and
 * security-context provider and registers a type-guarded condition block, and IsSatisfiedby passes
 * the entity to Validate.
 */
using Dalsalix.Ecap.Entities.BaseEntity;
using Dalsalix.Ecap.Entities.PrimaryEntities.Arc.ArcDms;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using FluentValidation;

namespace TagValidators
{
    public class IsAARCDmsArtifact : ITagSpecificValidator<DmsArtifact>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public IsAARCDmsArtifact(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // The guard compares exact runtime types, so a subclass of DmsArtifact skips this
            // block.
            When(model => model.GetType() == typeof(DmsArtifact), () =>
            {
               
            });
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(DmsArtifact entity)
        {
            return Validate(entity);
        }

        /// <summary>
        /// True when the current security context has a non-null UserId; both arguments are
        /// ignored.
        /// </summary>
        private bool IsLoginUser(ObvaRen.Genesis.Framework.PDS.Entity.EntityBase arg1, string arg2)
        {
            var securityContext = siteToken.GetSecurityContext();

            return securityContext.UserId !=null ;
        }
    }
}
