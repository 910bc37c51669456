/*
 * Wraps a cost estimate summary DTO and builds one line summary model for each line summary it
 * holds, keeping their order.
 */
using System.Linq;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate
{
    public class CostEstimateSummaryModel
    {
        public CostEstimateSummaryModel(CostEstimateSummaryDto costEstimateSummaryDto)
        {
            // With a null DTO the mode and represents values keep their enum defaults, and only
            // the summaries array is set, to an empty array.
            if (costEstimateSummaryDto == null)
            {
                CostEstimateLineSummaries = new CostEstimateLineSummaryModel[] { };

                return;
            }

            CostEstimateCalculationMode = costEstimateSummaryDto.CostEstimateCalculationMode;
            CostEstimateRepresents = costEstimateSummaryDto.CostEstimateRepresents;
            // A null CostEstimateLineSummaries on a non-null DTO makes Select throw
            // ArgumentNullException.
            CostEstimateLineSummaries = costEstimateSummaryDto.CostEstimateLineSummaries.Select(i => new CostEstimateLineSummaryModel(i)).ToArray();
        }
        public CostEstimateCalculationMode CostEstimateCalculationMode { get; set; }

        public EstimateRepresents CostEstimateRepresents { get; set; }

        public CostEstimateLineSummaryModel[] CostEstimateLineSummaries { get; set; }
    }
}
