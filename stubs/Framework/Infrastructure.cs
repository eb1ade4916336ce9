// Stand-in for the platform framework's ObvaRen.Genesis.Framework.Infrastructure package: the
// signed-in user's security context, and the general repository over the same in-memory store as
// the validation repository.
using System.Linq.Expressions;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace ObvaRen.Genesis.Framework.Infrastructure
{
    public class SecurityContext
    {
        public string UserId { get; set; }
        public string[] Roles { get; set; } = Array.Empty<string>();
    }

    public interface ISecurityContextProvider
    {
        SecurityContext GetSecurityContext();
    }

    /// <summary>Holds the context that the host gives it for the record being saved.</summary>
    public class SecurityContextProvider : ISecurityContextProvider
    {
        private readonly SecurityContext context;

        public SecurityContextProvider(SecurityContext context)
        {
            this.context = context;
        }

        public SecurityContext GetSecurityContext() => context;
    }

    public interface IRepository
    {
        T GetItem<T>(Expression<Func<T, bool>> filter) where T : EntityBase;
        IEnumerable<T> GetItems<T>(Expression<Func<T, bool>> filter) where T : EntityBase;
    }

    public class InMemoryRepository : IRepository
    {
        private readonly IValidationRepository store;

        public InMemoryRepository(IValidationRepository store)
        {
            this.store = store;
        }

        public T GetItem<T>(Expression<Func<T, bool>> filter) where T : EntityBase => store.GetItems(filter).FirstOrDefault();

        public IEnumerable<T> GetItems<T>(Expression<Func<T, bool>> filter) where T : EntityBase => store.GetItems(filter);
    }
}
