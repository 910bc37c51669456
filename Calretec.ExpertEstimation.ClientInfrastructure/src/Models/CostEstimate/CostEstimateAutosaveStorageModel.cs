/*
 * Holds a project's collection of cost estimate autosave snapshots as one storage entity, together
 * with the time it last changed.
 */
using System;
using Storage.Models;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate
{
    public class CostEstimateAutosaveStorageModel : StorageEntity
    {
        public Guid ProjectId { get; set; }

        public CostEstimateAutosaveModel[] CostEstimateAutosaves { get; set; }

        public DateTime LastChanged { get; set; }
    }
}
