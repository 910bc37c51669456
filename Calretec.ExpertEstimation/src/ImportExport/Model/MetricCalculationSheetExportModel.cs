/*
 * Export wrapper around the lines of a metric calculation sheet; Lines has no default and stays
 * null unless assigned.
 */
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "MetricCalculationSheet", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class MetricCalculationSheetExportModel
    {
        [DataMember]
        public MetricCalculationSheetLineExportModel[] Lines { get; set; }
    }
}
