/*
 * Base class for every spread allocation row, holding the fields both views share: line and item
 * numbers, description, quantity and unit, estimated rate and total, an exclusion flag, and the
 * text formatting that goes with IFormatReportItems (bold, italics, underline and an optional
 * highlight colour).
 */
using System;
using System.Windows.Media;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SpreadAllocations
{
    public abstract class SpreadAllocationItemReportModel : IFormatReportItems
    {
        /// <summary>
        /// LineNumber is nullable here, unlike the line number in the nominations row model.
        /// </summary>
        public int? LineNumber { get; set; }
        public string ItemNumber { get; set; }
        public string Description { get; set; }

        public decimal? Quantity { get; set; }
        public string Unit { get; set; }

        public decimal? EstimatedRate { get; set; }
        public decimal? EstimatedTotal { get; set; }

        public bool IsExcluded { get; set; }
        public bool IsBold { get; set; }
        public bool IsItalics { get; set; }
        public bool IsUnderlined { get; set; }
        public System.Nullable<Color> Highlight { get; set; }
    }
}
