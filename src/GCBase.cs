/*
 * Accepts every entity. It registers no rules, and IsSatisfiedby returns an empty result without
 * inspecting its argument.
 */
using Newtonsoft.Json;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using FluentValidation;

namespace TagValidators
{
    public class GCBase : ITagSpecificValidator
    {
        #region Constructors

        public GCBase()
        {
        }

        #endregion

        #region Methods

        ///<summary>
        ///&lt;b&gt;Performance:  O(1).&lt;/b&gt;
        ///</summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(EntityBase entity)
        {
            // The result is built directly instead of through Validate, so even a null entity
            // passes.
            return new FluentValidation.Results.ValidationResult();
        }

        #endregion
    }
}
