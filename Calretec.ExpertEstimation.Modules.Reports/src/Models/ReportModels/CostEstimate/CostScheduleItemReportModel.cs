namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Media;
    using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;

    /// <summary>
    /// One schedule item row of the cost estimate report, carrying its formatting flags, totals and
    /// the child lists printed beneath it.
    /// </summary>
    public class CostScheduleItemReportModel : IFormatReportItems, ISupportPageBreaks
    {
        public int LineNumber { get; set; }

        public string Path { get; set; }

        public string ItemNumber { get; set; }

        public string Description { get; set; }

        public string Unit { get; set; }

        public decimal? Quantity { get; set; }

        public string Mode { get; set; }

        public bool IsRateOnly { get; set; }

        public bool IsExcluded { get; set; }

        public bool IsBold { get; set; }
        
        public bool IsItalics { get; set; }
        
        public bool IsUnderlined { get; set; }
        
        public Color? Highlight { get; set; }

        /// <summary>
        /// Says what the item's cost estimate total stands for, which the report uses when showing
        /// the item's totals.
        /// </summary>
        public EstimateRepresents CostEstimateTotalRepresents { get; set; }

        public IList<CostEstimateLineReportModel> CostEstimateLines { get; set; }

        public IList<UnitSummaryReportModel> UnitSummaries { get; set; }

        public IList<ResourceListItemModel> ResourceList { get; set; }

        /// <summary>
        /// A list rather than a single value, so a report can hold more than one totals row per
        /// item.
        /// </summary>
        public IList<CostScheduleItemReportTotalsModel> CostScheduleItemTotals { get; set; }

        public CostEstimateCalculationMode CostEstimateCalulationMode { get; set; }

        /// <summary>
        /// When true, the report starts this item on a new page.
        /// </summary>
        public bool HasPreceedingPageBreak { get; set; }

        public string MatrixName { get; set; }
        public string MatrixItemName { get; set; }

        /// <summary>
        /// True only when both MatrixName and MatrixItemName hold non-blank text; a name made only
        /// of whitespace counts as absent.
        /// </summary>
        public bool UsesMatrix
        {
            get
            {
                // do not map actual matrix item, but instead compute based on name and item, as matrix items have varius
                // rates based on location -> we have to make sure not intruduce duplicates

                return !String.IsNullOrWhiteSpace(this.MatrixName) && !String.IsNullOrWhiteSpace(this.MatrixItemName);
            }
        }

        /// <summary>
        /// Keyed by unit name, matching the entries of DisplayedUnitColumns.
        /// </summary>
        public Dictionary<string, decimal> UnitTotals { get; set; }

        /// <summary>
        /// Keyed by column name, matching the entries of UserDefinedColumns.
        /// </summary>
        public Dictionary<string, string> UserDefinedColumnValues { get; set; }

        // for CE Items, the Resource are "shown" in a grid -> Formula is needed for Report
        public string Formula { get; set; }

        public IList<ItemNoteReportModel> ItemNotes { get; set; }
    }
}
