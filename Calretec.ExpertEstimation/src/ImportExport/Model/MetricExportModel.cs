/*
 * Export record for one metric, holding its name and description, optional lower and upper bounds,
 * a result type and its calculation sheet. It also carries the same bold, underline, italic and
 * highlight styling that sheet lines use.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Enums.Metrics;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "Metric", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class MetricExportModel
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }
              
        /// <summary>
        /// Both bounds are nullable, so either side may be left open; nothing here checks that
        /// Minimum is at most Maximum.
        /// </summary>
        [DataMember]
        public decimal? Minimum { get; set; }

        [DataMember]
        public decimal? Maximum { get; set; }       

        [DataMember]
        public MetricResultType ResultType { get; set; }

        [DataMember]
        public MetricCalculationSheetExportModel CalculationSheet { get; set; }

        [DataMember]
        public bool IsBold { get; set; }

        [DataMember]
        public bool IsUnderlined { get; set; }

        [DataMember]
        public bool IsItalics { get; set; }

        [DataMember]
        public SerializableColor Highlight { get; set; }
    }
}
