/*
 * Checks a Connection before it is accepted: the caller must be logged in, the same parent-child
 * link must not already be stored, and the parent and child IDs must differ. The constructor
 * registers these rules, and IsSatisfiedby runs them through Validate, collecting every failure in
 * one result.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class ConnectionTagValidator : ITagSpecificValidator
    {
        private readonly ISecurityContextProvider siteToken;
        private readonly IValidationRepository validationRepository;

        public ConnectionTagValidator(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.siteToken = siteToken;
            this.validationRepository = validationRepository;

            // Only an object whose runtime type is exactly Connection gets these rules; anything
            // else validates without errors.
            When(model => model.GetType() == typeof(Connection), () =>
           {
               RuleFor(model => ((Connection)model).ChildEntityID).Cascade(CascadeMode.Stop)
                    .Must(IsLoginUser).WithMessage("You are not LoggedIn user");

               RuleFor(model => ((Connection)model).ParentEntityID).Cascade(CascadeMode.Stop)
                   .Must(IsConnectionAlreadyExist).WithMessage("Connection already exists");

               RuleFor(model => (Connection)model).Cascade(CascadeMode.Stop)
                .Must(NotSameId).WithMessage("Parent and child id are same");
           });
        }

        /// <summary>
        /// Passes when the repository finds no stored connection with the same parent name and ID
        /// and the same child name and ID; the second argument is not read.
        /// </summary>
        private bool IsConnectionAlreadyExist(EntityBase arg1, string arg2)
        {
            var model = (Connection)arg1;

            return !validationRepository.IsConnectionExists(model.ParentEntityName, model.ParentEntityID, model.ChildEntityName, model.ChildEntityID);
        }

        private bool NotSameId(EntityBase arg1)
        {
            var model = (Connection)arg1;

            return model.ParentEntityID != model.ChildEntityID;
        }

        /// <summary>
        /// Ignores the connection and fails whenever the current security context has a null
        /// UserId.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return this.siteToken.GetSecurityContext().UserId != null;
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(ObvaRen.Genesis.Framework.PDS.Entity.EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
