/*
 * Accepts every entity. No rules are registered, and IsSatisfiedby returns a new FluentValidation
 * result with no errors, which reports IsValid as true.
 */
using Newtonsoft.Json;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using FluentValidation;

namespace TagValidators
{
    public class FriendTagValidator : ITagSpecificValidator
    {
        #region Members

        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        #endregion

        #region Constructors

        public FriendTagValidator(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
        }

        #endregion

        #region Methods

        ///<summary>
        ///&lt;b&gt;Performance:  O(1).&lt;/b&gt;
        ///</summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(EntityBase entity)
        {
            // Validate is never called, so the entity is not inspected and even a null entity
            // yields a passing result.
            return new FluentValidation.Results.ValidationResult();
        }

        #endregion
    }
}
