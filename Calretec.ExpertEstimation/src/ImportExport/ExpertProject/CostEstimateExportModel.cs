/*
 * Groups the ordered lines of a cost estimate with an integer estimate mode; both schedule items
 * and resources nest one of these.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ImportExport.ExpertProject
{
    [DataContract]
    public class CostEstimateExportModel
    {
        [DataMember()]
        public int EstimateMode { get; set; }

        [DataMember()]
        public CostEstimateLineExportModel[] Lines { get; set; }
    }
}
