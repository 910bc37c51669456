/*
 * Export record for one calculation sheet line, holding a line number, a description and a formula
 * kept as text, plus text-style flags and a highlight colour.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Formatting;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "MetricCalculationSheetLine", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class MetricCalculationSheetLineExportModel
    {
        [DataMember]
        public int LineNumber { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// The formula is stored as a raw string; nothing here parses or checks it.
        /// </summary>
        [DataMember]
        public string Formula { get; set; }
        
        [DataMember]
        public bool IsItalics { get; set; }

        [DataMember]
        public bool IsBold { get; set; }

        [DataMember]
        public bool IsUnderlined { get; set; }

        [DataMember]
        public SerializableColor Highlight { get; set; }
    }
}
