/*
 * Lists every entry of the dependency tree as a row, including resources set to IgnorePasted,
 * since that is the decision this tab sets. Each row's differences are generated from the existing
 * and new resource differences of its conflict. The writer stores the choice on the tree entry's
 * Resolution. The take-off set, template and question define tabs read that value to decide
 * whether a resource's rows are shown.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution
{
    /// <summary>
    /// Resources tab: one row per pasted resource whose name the project already uses, keyed by
    /// the resource name.
    /// </summary>
    public abstract class ResourcesBaseViewModel<TDecisions> : ResolutionTabCommonBaseViewModel<string, Resolution<ResourceResolutionDecision>, TDecisions>
        where TDecisions : ConflictResolutionDecisions
    {
        private readonly IClientEventBroker _eventBroker;

        protected ResourcesBaseViewModel(IClientEventBroker eventBroker)
        {
            _eventBroker = eventBroker;
        }

        public IEnumerable<Resolution<ResourceResolutionDecision>> Items => Resolutions.Values;

        protected override string GetHeaderText()
        {
            return ResolutionSection.Resources.ToDescription();
        }

        protected override void UpdateResolutions()
        {
            foreach (var resource in Decision.DependencyTree)
            {
                var decisions = resource.Value;
                var name = resource.Key.Name;
                // Two tree keys with the same Name share one row. The first seeds its decision,
                // and both receive a writer.
                if (!Resolutions.TryGetValue(name, out var resolution))
                {
                    resolution = new Resolution<ResourceResolutionDecision>(decisions.Resolution, _eventBroker,
                        DifferenceGenerator.Get(decisions.ResourceConflict.ExistingResourceDifferences, decisions.ResourceConflict.NewResourceDifferences));
                    Resolutions[name] = resolution;
                }

                // Without this writer, a choice made in the tab would never reach the decisions
                // object that the paste reads.
                resolution.ApplyChanges.Add(x => decisions.Resolution = x);
            }
        }
    }
}
