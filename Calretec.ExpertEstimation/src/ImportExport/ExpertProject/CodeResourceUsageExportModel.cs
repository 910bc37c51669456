/*
 * Links a code and a resource name to one decimal rate; cost schedule items export an array of
 * these as ResourceCodeRates.
 */
using Calretec.ExpertEstimation.Enums;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Calretec.ExpertEstimation.ImportExport.ExpertProject
{
    [DataContract(Name = "ResourceCodeRate")]
    public class CodeResourceUsageExportModel
    {
        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string ResourceName { get; set; }

        [DataMember]
        public decimal Rate { get; set; }
    }
}
