/*
 * Validates a CustomerResource for a tag. The constructor registers two rules, which apply only
 * when the entity's runtime type is exactly CustomerResource. IsSatisfiedby runs them and returns
 * one result, so a single call can report both the login and the meeting-record failures.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.SLSN;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsAMeetingRecord : ITagSpecificValidator<CustomerResource>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsAMeetingRecord(IValidationRepository validationRepository, ISecurityContextProvider siteToken)

        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // The exact type comparison means an instance of a subclass does not get these rules.
            When(model => model.GetType() == typeof(CustomerResource), buildRule);
        }

        /// <summary>
        /// Ignores both arguments and passes only when the current security context has a user id,
        /// which is read anew on each validation call.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(CustomerResource entity)
        {
            return this.Validate(entity);
        }

        private void buildRule()
        {
            RuleFor(model =>
                    model.Name).Cascade(CascadeMode.Stop).Must(IsLoginUser)
                .WithMessage("YOU_ARE_NOT_LOGGED_IN");

            RuleFor(p => p.IsMeetingRecord)
                .Cascade(CascadeMode.Stop)
                .Must(x => x)
                .WithMessage("MUST_BE_TRUE");
        }
    }
}
