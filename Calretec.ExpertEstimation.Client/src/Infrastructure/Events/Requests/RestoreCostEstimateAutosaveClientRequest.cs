using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests
{
    /// <summary>
    /// Asks the cost estimate of the lock scope to take the lines and mode of one of its autosaves
    /// in place of the ones being edited.
    /// </summary>
    public class RestoreCostEstimateAutosaveClientRequest : ScopedClientRequestBase
    {
        public RestoreCostEstimateAutosaveClientRequest(Guid lockScope, CostEstimateAutosaveModel autosave) : base(lockScope)
        {
            Autosave = autosave;
        }

        public CostEstimateAutosaveModel Autosave { get; }
    }
}
