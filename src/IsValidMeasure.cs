/*
 * Validates a Measure entity with FluentValidation rules that the constructor sets up. A caller
 * passes an EntityBase to IsSatisfiedby, and the rules apply only when its runtime type is exactly
 * Measure. Two independent rules on MeasureName check that the security context holds a user id
 * and that the name is not empty. Because the rules are independent, one result can carry both
 * messages.
 */
using System;
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.GalriDor;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsValidMeasure : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public IsValidMeasure(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;


            // The type must match exactly, so a subclass of Measure skips both rules and comes
            // back with no failures.
            When(model => model.GetType() == typeof(Measure), () =>
            {
               
                RuleFor(model => (model as Measure).MeasureName)
                    .Cascade(CascadeMode.Stop)
                    .Must(IsLoginUser).WithMessage("You are not LoggedIn user");




                // Stop cascade affects only this rule's own chain, so this check still runs after
                // the login check fails. Whitespace-only names pass.
                RuleFor(model => (model as Measure).MeasureName)
                   .Cascade(CascadeMode.Stop)
                    .Must(IsNotNullOrEmpty).WithMessage("Measure Name is Required.");

            });

        }
        private bool IsNotNullOrEmpty(string arg)
        {
            return !String.IsNullOrEmpty(arg);
        }
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            // Both arguments are ignored, and the user id is read from the current security
            // context each time validation runs.
            return siteToken.GetSecurityContext().UserId != null;
        }
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
