/*
 * Carries a set of resource Ids and applies them to a view's grid as an Id filter expression.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;

namespace Calretec.ExpertEstimation.Client.ViewActivators.Resources
{
    /// <summary>
    /// Opens the resource explorer showing only the given resources (e.g. the resource of a cost
    /// estimate line).
    /// </summary>
    public class ResourceExplorerResourceFilterActivationContext : IFilterActivationContext
    {
        public ResourceExplorerResourceFilterActivationContext(IEnumerable<Guid> resourceIds)
        {
            // Null input becomes an empty set and duplicates are dropped, so [a, a, b] is stored
            // as [a, b].
            ResourceIds = (resourceIds ?? Enumerable.Empty<Guid>()).Distinct().ToArray();
        }

        public Guid[] ResourceIds { get; }

        public void ApplyFilter(IHaveAGrid view)
        {
            if (view?.Grid == null)
            {
                return;
            }

            // No Ids clears the filter. Two Ids, a and b, give [Id] In ('a', 'b'), with each Guid
            // quoted in its default string form.
            view.Grid.FilterString = ResourceIds.Length == 0
                ? string.Empty
                : $"[Id] In ({string.Join(", ", ResourceIds.Select(id => $"'{id}'"))})";
        }
    }
}
