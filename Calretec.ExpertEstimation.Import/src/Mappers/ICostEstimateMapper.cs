/*
 * Contract for turning a djc string and an estimate mode into a cost estimate model, with resource
 * ids looked up by name; a second method gives the schedule variant.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public interface ICostEstimateMapper
    {
        CostEstimateExportModel Map(string djc, int estimateMode, IDictionary<string, Guid> resourceIdsByName);
        CostEstimateExportModel MapScheduleCostEstimate(string djc, int estimateMode, IDictionary<string, Guid> resourceIdsByName);
    }
}
