/*
 * Root model of the risk and opportunities report. Each total is recomputed on every read by
 * passing the lines' nullable values to SumValuesOrDefault, and nothing is cached.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.RiskAndOpportunities
{
    public class RiskAndOpportunitiesReportModel : ExpertEstimationReportModel
    {
        public IEnumerable<RiskAndOpportunitiesReportItemModel> Items { get; set; }

        public decimal? LabourTotal => Items.SumValuesOrDefault(x => x.Labour);
        public decimal? MaterialTotal => Items.SumValuesOrDefault(x => x.Material);
        public decimal? PlantTotal => Items.SumValuesOrDefault(x => x.Plant);
        public decimal? SubcontractTotal => Items.SumValuesOrDefault(x => x.Subcontract);
        public decimal? OtherTotal => Items.SumValuesOrDefault(x => x.Other);
        /// <summary>
        /// GrandTotal sums each line's own Total, not the category totals above, so it agrees with
        /// them only when each line's Total does.
        /// </summary>
        public decimal? GrandTotal => Items.SumValuesOrDefault(x => x.Total);
    }
}
