using FluentValidation.Results;
using Newtonsoft.Json.Linq;

namespace TagValidators.Tests
{
    /// <summary>Runs a validator as the example does, on a record and a store given as JSON text.</summary>
    public static class Host
    {
        public static ValidationResult Run(string validator, string record, string store = "{}", string user = "u-1", string type = null, params string[] roles) =>
            Program.Run(validator, JObject.Parse(record), type, JObject.Parse(store), user, roles);

        /// <summary>The failure messages, or none when the record is valid.</summary>
        public static string[] Errors(string validator, string record, string store = "{}", string user = "u-1", string type = null, params string[] roles) =>
            Run(validator, record, store, user, type, roles).Errors.Select(e => e.ErrorMessage).ToArray();
    }
}
