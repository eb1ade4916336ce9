// Stand-in for the platform framework's ObvaRen.Genesis.Framework.PDS.Entity package: the base
// record types that every entity derives from, with only the members the validators read.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ObvaRen.Genesis.Framework.PDS.Entity
{
    public class EntityBase
    {
        public string ItemId { get; set; }
        public string[] Tags { get; set; }
        public string CreatedBy { get; set; }
        public string Language { get; set; }
        public bool IsMarkedToDelete { get; set; }
        public string[] IdsAllowedToRead { get; set; }

        /// <summary>Every JSON field of the record that no property above or in a derived class holds.</summary>
        [JsonExtensionData]
        public IDictionary<string, JToken> Fields { get; set; } = new Dictionary<string, JToken>();
    }

    public class BlocksRootEntityBase : EntityBase
    {
    }

    public class Connection : EntityBase
    {
        public string ParentEntityName { get; set; }
        public string ParentEntityID { get; set; }
        public string ChildEntityName { get; set; }
        public string ChildEntityID { get; set; }
    }
}
