/*
 * Bundles the settings for a resource search: the scope to look in, how terms match, case handling
 * and which fields to search. The constructor gives each of these a default value.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.ResourceSearch;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Options
{
    public class ResourceSearchOptionsModel
    {
        public ResourceSearchOptionsModel()
        {
            Scope = ResourceSearchScope.Project;
            Mode = ResourceSearchMode.StartsWith;
            CaseSensitivity = CaseSensitivity.Insensitive;
            // The selected fields start as everything GetAll yields for ResourceSearchFields,
            // copied into a new array. Callers can replace the whole array through the setter.
            SelectedFields = EnumerableExtensions.GetAll<ResourceSearchFields>().ToArray();
        }

        public ResourceSearchScope Scope { get; set; }
        public ResourceSearchMode Mode { get; set; }
        public CaseSensitivity CaseSensitivity { get; set; }
        public ResourceSearchFields[] SelectedFields { get; set; }
    }
}
