/*
 * Project data provider for stored cost estimate autosaves, giving either all of them or the entry
 * for one cost estimate id.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;

namespace Calretec.ExpertEstimation.Client.Providers.CostEstimate
{
    public interface ICostEstimateAutosaveProvider : IProjectModelDataProvider
    {
        IEnumerable<CostEstimateAutosaveStorageModel> Autosaves { get; }
        /// <summary>
        /// The return type is marked nullable, so callers must handle a null result.
        /// </summary>
        CostEstimateAutosaveStorageModel? GetAutosavesForCostEstimate(Guid costEstimateId);
    }
}
