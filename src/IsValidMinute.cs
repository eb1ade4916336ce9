/*
 * Checks a Minute entity given to IsSatisfiedby as an EntityBase, with rules that apply only when
 * the runtime type is exactly Minute. One rule requires a user id in the current security context.
 * A second, separate rule requires a non-empty MinuteTitle. Either message, or both, can appear in
 * the returned result.
 */
using System;
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.GalriDor;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsValidMinute : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsValidMinute(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;


            // The match is on the exact type, so a subclass of Minute is not checked and validates
            // with no failures.
            When(model => model.GetType() == typeof(Minute), () =>
            {

                RuleFor(model => (model as Minute).MinuteTitle)
                    .Cascade(CascadeMode.Stop)
                    .Must(IsLoginUser).WithMessage("You are not LoggedIn user");




                // This rule is separate from the login rule and runs whether or not that rule
                // fails. A title of only spaces passes, since only null or "" fail.
                RuleFor(model => (model as Minute).MinuteTitle)
                   .Cascade(CascadeMode.Stop)
                    .Must(IsNotNullOrEmpty).WithMessage("Minute Title is Required.");

            });

        }
        private bool IsNotNullOrEmpty(string arg)
        {
            return !String.IsNullOrEmpty(arg);
        }
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            // The title value is ignored, and the user id comes from the security context at
            // validation time.
            return siteToken.GetSecurityContext().UserId != null;
        }
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
