using System;
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.PELROMEX;
using System.Linq.Expressions;

namespace TagValidators
{
    /// <summary>
    /// Rejects a Verdict whose VerdictType is null, empty or only whitespace.
    /// </summary>
    public class IsValidVerdict : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public IsValidVerdict(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // Exact type match, so subclasses of Verdict are not checked.
            When(model => model.GetType() == typeof(Verdict), () =>
            {
                // The rule is built as an expression tree typed on EntityBase, casting to Verdict,
                // so the validator can read the member name VerdictType from it.
                var param = Expression.Parameter(typeof(EntityBase), "model");
                var verdictType = Expression.Property(Expression.Convert(param, typeof(Verdict)), nameof(Verdict.VerdictType));
                // The body must stay a plain property access on the converted parameter for the
                // member name to be found.
                var lambda = Expression.Lambda<Func<EntityBase, string>>(verdictType, param);

                RuleFor(lambda).Cascade(CascadeMode.Stop).Must(IsNotEmpty).WithMessage("PELROMEX.VERDICT.INVALID");
            });
        }
        /// <summary>
        /// Whitespace-only values fail, so "  " is rejected like an empty type.
        /// </summary>
        private bool IsNotEmpty(string arg) { return !string.IsNullOrWhiteSpace(arg); }
        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
