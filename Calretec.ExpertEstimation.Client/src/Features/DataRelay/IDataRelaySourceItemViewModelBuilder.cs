/*
 * Builds Data Relay source item view models for one project, with separate calls for direct cost
 * items and overhead cost items.
 */
using System;

namespace Calretec.ExpertEstimation.Client.Features.DataRelay
{
    public interface IDataRelaySourceItemViewModelBuilder
    {
        SourceDataRelayViewModelsResponse BuildDirectCostItemViewModels(Guid projectId);
        SourceDataRelayViewModelsResponse BuildOverheadCostItemViewModels(Guid projectId);
    }
}
