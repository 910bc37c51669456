/*
 * Holds flat export rows, each with sequence and parent sequence numbers, item identifiers, a cost
 * estimate line number, and a quantity with its unit, rate and optional total. Each row also has
 * spreads, a cost code and resource details. Unlike the data-contract models, these types carry no
 * serialization attributes, so a name-based serializer writes every public property under its own
 * name.
 */
using Microsoft.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Jobpac
{
    public class JobpacExportModel
    {
        public JobpacExportRowModel[] Rows { get; set; }
    }

    public class JobpacExportRowModel
    {
        public int? SequenceNumber { get; set; }
        public string ItemCode { get; set; }
        public string ItemNumber { get; set; }
        public int? CostEstimateLineNumber { get; set; }
        public string Description { get; set; }
        public string MarginPercentNotUsed { get; set; }
        public string ResourceNotUsed { get; set; }
        public decimal Quantity { get; set; }
        public string Unit { get; set; }
        public decimal SellRateOrResourceRate { get; set; }
        public decimal? Total { get; set; }
        public decimal OverheadSpread { get; set; }
        public decimal MarginSpread { get; set; }
        public string CostCode { get; set; }
        public string ResourceType { get; set; }
        public string ResourceName { get; set; }
        public string JobpacForecastingMethod { get; set; }
        /// <summary>
        /// Nullable, so a row can leave this unset instead of using a sentinel number.
        /// </summary>
        public int? ParentSequenceNumber { get; set; }
        public string JobpacHeading { get; set; }
        public string JobpacItemType { get; set; }

        public string InternalResourceName { get; set; }
        public int? InternalParentGroupResourceSequenceNumber { get; set; }
    }
}
