/*
 * Declares a lookup that returns cost estimate calculation results keyed by id for a given set of
 * estimate ids.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface IOverheadCostEstimateCalculationResultsUpdateDomainService
    {
        IDictionary<Guid, ICostEstimateCalculationResult> GetCostEstimateCalculationResultssByIdForUpdating(Guid projectId, ISet<Guid> estimateIds);
    }
}
