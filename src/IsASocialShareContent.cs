/*
 * Allows a sharing Connection only when the signed-in user created the content named by the
 * connection's parent. A single rule applies when the entity's runtime type is exactly Connection,
 * and IsSatisfiedby returns the result of Validate.
 */
using FluentValidation;
using TagValidators;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.Infrastructure;

namespace TagValidators
{
    public class IsASocialShareContent : ITagSpecificValidator
    {
      
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsASocialShareContent(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            When(model => model.GetType() == typeof(Connection), () =>
            {
               

                RuleFor(model => ((Connection)model).ParentEntityID)
                            .Cascade(CascadeMode.Stop)
                            .Must(SocialShareContentIsCreatedByLoginUser).WithMessage("You can not share it");
            });
        }

        private bool SocialShareContentIsCreatedByLoginUser(EntityBase arg1, string arg2)
        {
            var model = (Connection)arg1;
            var data  = siteToken.GetSecurityContext();
            // The parent's own entity name is passed as the lookup type, so content of any kind
            // can be checked through the same call.
            var content = validationRepository.GetItemById(model.ParentEntityID, model.ParentEntityName);
            // A null user ID or missing content fails the rule. Otherwise, the content's CreatedBy
            // must equal the current user's ID.
            return data.UserId != null && content != null && content.CreatedBy == data.UserId;
        }

     

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(ObvaRen.Genesis.Framework.PDS.Entity.EntityBase entity)
        {
            return Validate(entity);
        }

      
      
    }
}
