/*
 * Blocks an AutoSuggestionTag whose name is already stored. The constructor attaches
 * AddAutoSuggestionTagRules through When, so the rule applies only when the runtime type is
 * exactly AutoSuggestionTag. The rule asks itemExists, which queries the repository, and
 * IsSatisfiedby runs it through the base Validate.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.SAA;

namespace TagValidators.TagBasedValidators.SLPP;

public class SaaAutoSuggestion : ITagSpecificValidator
{
    private readonly ISecurityContextProvider siteToken;
    private readonly IValidationRepository validationRepository;
    public SaaAutoSuggestion(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
    {
        this.siteToken = siteToken;
        this.validationRepository = validationRepository;
        When(model => model.GetType() == typeof(AutoSuggestionTag), AddAutoSuggestionTagRules);
    }

    private bool itemExists(EntityBase arg1)
    {
        var modelSpecificObject = arg1 as AutoSuggestionTag;

        // Lowercases the name before looking it up by the NameMirror property, so Java and JAVA
        // both search for java. A null Name stays null through the ?. operator.
        var autoSuggestionTagItem = validationRepository.GetFullItemByPropertyName(modelSpecificObject.Name?.ToLower(), "AutoSuggestionTag", typeof(AutoSuggestionTag), "NameMirror");

        return autoSuggestionTagItem is not null;
    }

    public override FluentValidation.Results.ValidationResult IsSatisfiedby(EntityBase entity)
    {
        return base.Validate(entity);
    }

    private void AddAutoSuggestionTagRules()
    {
        // The rule is negated: validation fails exactly when itemExists finds a stored tag.
        RuleFor(model => (AutoSuggestionTag)model)
            .Cascade(CascadeMode.Stop)
            .Must(model => !itemExists(model))
            .WithMessage("Tag for this specific category already exists.");
    }
}
