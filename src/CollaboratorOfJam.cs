/*
 * Checks a Connection that ties a Person to a Jam, and allows it only when the signed-in user
 * created the Jam. Both rules are attached to ParentEntityID. However, the ownership rule loads
 * the Jam from ChildEntityID, while the existence rule loads the Person from ParentEntityID. The
 * rules apply only when the entity's runtime type is exactly Connection, and IsSatisfiedby returns
 * the result of Validate.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService;
using TagValidators;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.Infrastructure;
using Dalsalix.Ecap.Entities.PrimaryEntities.PrineRia;

namespace TagValidators
{
    public class CollaboratorOfJam : ITagSpecificValidator
    {

        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public CollaboratorOfJam(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            When(model => model.GetType() == typeof(Connection), () =>
            {
               

                RuleFor(model => ((Connection)model).ParentEntityID)
                            .Cascade(CascadeMode.Stop)
                            .Must(JamIsCreatedByLoginUser).WithMessage("Jam is not created by you");

                RuleFor(model => ((Connection)model).ParentEntityID)
                            .Cascade(CascadeMode.Stop)
                            .Must(Personexist).WithMessage("Person is not exist");
               
            });
        }

        private bool JamIsCreatedByLoginUser(EntityBase arg1, string arg2)
        {
            var model = (Connection)arg1;
            var jam = (Jam)validationRepository.GetFullItemById(model.ChildEntityID, "Jam", typeof(Jam));
            // A missing Jam fails the rule and is reported with the "not created by you" message,
            // not as not found.
            if (jam != null)
            {
                // The security context is read on each call, so the check uses whichever user is
                // signed in when Validate runs.
                return jam.CreatedBy == siteToken.GetSecurityContext().UserId;  
            }
            return false;
        }

        private bool Personexist(EntityBase arg1, string arg2)
        {

            var model = (Connection)arg1;
            // Only existence matters here. The result is not cast, so any non-null object passes.
            var person = validationRepository.GetFullItemById(model.ParentEntityID, "Person", typeof(Person));
            return person != null;
        }


      

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(ObvaRen.Genesis.Framework.PDS.Entity.EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
