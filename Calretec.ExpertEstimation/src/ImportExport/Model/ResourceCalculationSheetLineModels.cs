/*
 * Line-level contracts for a resource calculation sheet and a template calendar. A sheet line
 * holds a number, a description, an optional value and formula text. A calendar line holds an
 * array of classification values. Each value names its classification by a string, not by an id,
 * and pairs it with a required decimal.
 */
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [System.Serializable]
    [DataContract(Namespace = "http://calretec.example/ExpertEstimation", Name = "ResourceCalculationSheetLine")]
    public class ResourceCalculationSheetLineExportModel
    {
        [DataMember]
        public int LineNumber { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// This is nullable, so a sheet line can carry a description or a formula with no value.
        /// </summary>
        [DataMember]
        public decimal? Value { get; set; }

        [DataMember]
        public string Formula { get; set; }
    }

    [System.Serializable]
    [DataContract(Namespace = "http://calretec.example/ExpertEstimation", Name = "TemplateCalendarLine")]
    public class TemplateCalendarLineExportModel
    {
        [DataMember]
        public int LineNumber { get; set; }

        /// <summary>
        /// This array is not initialized, so it is null on a new line until assigned.
        /// </summary>
        [DataMember]
        public TemplateCalendarLineClassificationExportModel[] ClassificationValues { get; set; }
    }

    [DataContract(Namespace = "http://calretec.example/ExpertEstimation", Name = "TemplateCalendarLineClassification")]
    public class TemplateCalendarLineClassificationExportModel
    {
        [DataMember]
        public string ClassificationName { get; set; }

        [DataMember]
        public decimal Value { get; set; }
    }
}
