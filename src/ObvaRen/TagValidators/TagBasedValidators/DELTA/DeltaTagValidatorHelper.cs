/*
 * Reports whether the caller's security context grants a feature: true when the repository holds
 * any AppFeatureRolePermissionSetting whose FeatureKey equals featureId and whose RoleKey is among
 * the context's roles.
 */
using ObvaRen.Entities.PrimaryEntities.Delta;
using ObvaRen.Genesis.Framework.Infrastructure;

namespace ObvaRen.TagValidators.TagBasedValidators.DELTA
{
    public static class DeltaTagValidatorHelper
    {
        public static bool HasFeaturePermission(string featureId, ISecurityContextProvider securityContextProvider, IRepository repository)
        {
            var securityContext = securityContextProvider.GetSecurityContext();

            return repository.GetItems<AppFeatureRolePermissionSetting>(item => item.FeatureKey == featureId && securityContext.Roles.Contains(item.RoleKey)).Any();
        }
    }
}
