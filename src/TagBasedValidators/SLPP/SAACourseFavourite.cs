/*
 * Lets a Connection pass only when its ChildEntityID names the user in the current security
 * context, so a request cannot attach an item to another user's id. The single rule is registered
 * in the constructor and guarded by an exact type match on Connection. IsSatisfiedby hands the
 * entity to the base Validate, which invokes IsValidUserRequest.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators.TagBasedValidators.SLPP
{
    public class SAACourseFavourite : ITagSpecificValidator
    {
        private readonly ISecurityContextProvider siteToken;
        private readonly IValidationRepository validationRepository;

        public SAACourseFavourite(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.siteToken = siteToken;
            this.validationRepository = validationRepository;
            When(model => model.GetType() == typeof(Connection), () =>
            {
                RuleFor(model => ((Connection)model).ChildEntityID)
                    .Cascade(CascadeMode.Stop)
                    .Must(IsValidUserRequest)
                    .WithMessage("You are pretending to be a different user.");
            });
        }

        /// <summary>
        /// Reads ChildEntityID from the entity instead of the userId argument, which carries the
        /// same value. For example, a context UserId of u1 with ChildEntityID u1 passes, while
        /// ChildEntityID u2 fails.
        /// </summary>
        private bool IsValidUserRequest(EntityBase arg1, string userId)
        {
            var modelSpecificObject = arg1 as Connection;
            var securityContext = siteToken.GetSecurityContext();


            if (modelSpecificObject.ChildEntityID == securityContext.UserId) return true;
            else return false;
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return base.Validate(entity);
        }
    }
}
