// Stand-in for the platform framework's ObvaRen.Genesis.Framework.PDS.TagValidator package: the
// validator base classes and the validation repository, here over an in-memory store of JSON
// records grouped by entity name (the platform's database is not part of this project).
using System.Linq.Expressions;
using FluentValidation;
using FluentValidation.Results;
using Newtonsoft.Json.Linq;
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace ObvaRen.Genesis.Framework.PDS.TagValidator
{
    public abstract class ITagSpecificValidator<T> : AbstractValidator<T>
    {
        public abstract ValidationResult IsSatisfiedby(T entity);
    }

    public abstract class ITagSpecificValidator : ITagSpecificValidator<EntityBase>
    {
    }

    public interface IValidationRepository
    {
        EntityBase GetFullItemById(string itemId, string entityName, Type type);
        EntityBase GetItemById(string itemId, string entityName);
        EntityBase GetFullItemByPropertyName(string value, string entityName, Type type, string propertyName);
        IEnumerable<T> GetItems<T>(Expression<Func<T, bool>> filter) where T : EntityBase;
        bool IsConnectionExists(string parentEntityName, string parentEntityId, string childEntityName, string childEntityId);
        bool IsConnectionWithTagsExists(string parentEntityName, string parentEntityId, string childEntityName, string childEntityId, string[] tags);
        bool HasAParent(string childEntityName, string childEntityId, string parentEntityName, string[] tags);
        EntityBase GetParent(string childEntityName, string childEntityId, string parentEntityName, string[] tags, Type type);
    }

    /// <summary>
    /// The records of the store, a JSON object of entity name to an array of records. Connections
    /// are the records of the group "Connection".
    /// </summary>
    public class InMemoryValidationRepository : IValidationRepository
    {
        private readonly JObject store;

        public InMemoryValidationRepository(JObject store)
        {
            this.store = store ?? new JObject();
        }

        private IEnumerable<JObject> Records(string entityName) =>
            (store[entityName] as JArray)?.OfType<JObject>() ?? Enumerable.Empty<JObject>();

        public EntityBase GetFullItemById(string itemId, string entityName, Type type) =>
            (EntityBase)Records(entityName).FirstOrDefault(r => (string)r["ItemId"] == itemId)?.ToObject(type);

        public EntityBase GetItemById(string itemId, string entityName) =>
            GetFullItemById(itemId, entityName, typeof(BlocksRootEntityBase));

        public EntityBase GetFullItemByPropertyName(string value, string entityName, Type type, string propertyName) =>
            (EntityBase)Records(entityName).FirstOrDefault(r => r[propertyName]?.ToString() == value)?.ToObject(type);

        public IEnumerable<T> GetItems<T>(Expression<Func<T, bool>> filter) where T : EntityBase
        {
            var match = filter.Compile();
            return Records(typeof(T).Name).Select(r => r.ToObject<T>()).Where(x => Matches(match, x)).ToList();
        }

        /// <summary>A stored record that lacks a value the filter reads does not match, as in the platform's query.</summary>
        private static bool Matches<T>(Func<T, bool> match, T item)
        {
            try { return match(item); }
            catch (Exception e) when (e is NullReferenceException || e is ArgumentNullException) { return false; }
        }

        private IEnumerable<Connection> Connections(string parentEntityName, string parentEntityId, string childEntityName, string childEntityId, string[] tags) =>
            GetItems<Connection>(c => (parentEntityName == null || c.ParentEntityName == parentEntityName)
                && (parentEntityId == null || c.ParentEntityID == parentEntityId)
                && c.ChildEntityName == childEntityName && c.ChildEntityID == childEntityId
                && (tags == null || tags.All(t => c.Tags != null && c.Tags.Contains(t))));

        public bool IsConnectionExists(string parentEntityName, string parentEntityId, string childEntityName, string childEntityId) =>
            Connections(parentEntityName, parentEntityId, childEntityName, childEntityId, null).Any();

        public bool IsConnectionWithTagsExists(string parentEntityName, string parentEntityId, string childEntityName, string childEntityId, string[] tags) =>
            Connections(parentEntityName, parentEntityId, childEntityName, childEntityId, tags).Any();

        public bool HasAParent(string childEntityName, string childEntityId, string parentEntityName, string[] tags) =>
            Connections(parentEntityName, null, childEntityName, childEntityId, tags).Any();

        public EntityBase GetParent(string childEntityName, string childEntityId, string parentEntityName, string[] tags, Type type) =>
            Connections(parentEntityName, null, childEntityName, childEntityId, tags).FirstOrDefault();
    }
}
