/*
 * Rejects every entity it is given. IsSatisfiedby never looks at its argument: it builds a fresh
 * result and adds one failure, so validation under this tag always fails. The constructor only
 * stores the repository and the security context.
 */
using Newtonsoft.Json;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using FluentValidation;
using FluentValidation.Results;

namespace TagValidators
{
    public class ForbiddenTagValidator : ITagSpecificValidator
    {
        #region Members

        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        #endregion

        #region Constructors

        public ForbiddenTagValidator(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
        }

        #endregion

        #region Methods

        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            var result = new ValidationResult();

            // In FluentValidation's ValidationFailure constructor, the first argument is the
            // property name and the second is the error message. So "Validation Failed" becomes
            // the property and the sentence becomes the message.
            result.Errors.Add(new ValidationFailure("Validation Failed", "This tag is forbidden to use"));

            return result;
        }

        #endregion
    }
}
