using Newtonsoft.Json.Linq;
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace TagValidators
{
    /// <summary>
    /// Reads the fields of a record by name, for the workflow-form validators that receive the
    /// record as a plain EntityBase.
    /// </summary>
    public static class JsonHelpers
    {
        /// <summary>
        /// The value of the record's field with that name (a property of its type or one of the JSON
        /// fields it keeps), converted to T; default(T) when the field is absent or null.
        /// </summary>
        public static T GetValue<T>(EntityBase entity, string fieldName)
        {
            var token = entity == null ? null : JObject.FromObject(entity)[fieldName];
            return token == null || token.Type == JTokenType.Null ? default : token.ToObject<T>();
        }
    }
}
