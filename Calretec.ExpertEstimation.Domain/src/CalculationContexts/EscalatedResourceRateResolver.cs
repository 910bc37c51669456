/*
 * Builds a map from resource id to escalation values by finding the escalation options that apply
 * to each resource. A resource's own options win unless they are missing or marked as inheriting.
 * In that case the search climbs the resource's folder chain through foldersById until it finds a
 * folder with non-inheriting options, ending at the options stored under Guid.Empty. Resources
 * that find no options are left out.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Calculations;

namespace Calretec.ExpertEstimation.Domain.CalculationContexts
{
    public class EscalatedResourceRateResolver : IEscalatedResourceRateResolver
    {
        public IReadOnlyDictionary<Guid, IResourceEscalationValues> ResolveResourcesWithEsclatedRates(
            IEnumerable<IUpdatableResource> resources,
            Dictionary<Guid, IUpdatableResourceFolder> foldersById,
            Dictionary<Guid, ICashFlowScenarioResourceNodeEscalationOptions> nodeEscOptionsById)
        {
            Dictionary<Guid, IResourceEscalationValues> escalatedRates = new Dictionary<Guid, IResourceEscalationValues>();
            if (resources.IsNullOrEmpty())
                return escalatedRates;

            foreach (var resource in resources)
            {
                if (resource is IBaseResource item)
                {
                    var nodeOption = nodeEscOptionsById.GetValueOrDefault(item.Id) ?? LocateInheritedEscalationOptions(item.FolderId, foldersById, nodeEscOptionsById);
                    if (nodeOption != null)
                    {

                        // Own options marked as inheriting are replaced by the folder chain's
                        // result. For example, if the resource inherits, folder A inherits and its
                        // parent B has options, then B's values are used.
                        if (nodeOption.IsInheritingOptions)
                            nodeOption = LocateInheritedEscalationOptions(item.FolderId, foldersById, nodeEscOptionsById);

                        // Dictionary.Add throws if two resources share an id.
                        if (nodeOption != null)
                            escalatedRates.Add(item.Id, new ResourceEscalationValues(item, nodeOption.EscalationValues));
                    }
                }
            }

            return escalatedRates;
        }

        private ICashFlowScenarioResourceNodeEscalationOptions LocateInheritedEscalationOptions(
            Guid folderId,
            Dictionary<Guid, IUpdatableResourceFolder> foldersById,
            Dictionary<Guid, ICashFlowScenarioResourceNodeEscalationOptions> nodeEscOptionsById)
        {
            // Guid.Empty ends the chain, so the options under that key are returned as they are,
            // even if null or inheriting.
            if (folderId == Guid.Empty)
            {
                return nodeEscOptionsById.GetValueOrDefault(folderId);
            }

            var folder = foldersById.GetValueOrDefault(folderId);

            // A folder id missing from foldersById stops the whole resolution with an exception.
            if (folder == null)
                throw new ExpertEstimationException($"A folder with the Id {folderId} could not be found.");

            var opt = nodeEscOptionsById.GetValueOrDefault(folderId);
            if (opt == null || opt.IsInheritingOptions)
            {
                return LocateInheritedEscalationOptions(folder.ParentId, foldersById, nodeEscOptionsById);
            }

            return opt;
        }
    }
}
