/*
 * Serializable pair of margin options that is written into project export data; both values are
 * plain flags that default to false when the object is constructed.
 */
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "MarginSettings", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class MarginSettingsExportModel
    {
        [DataMember]
        public bool IncludeProvisionalSumsInContractValueMargin { get; set; }

        [DataMember]
        public bool CalculateContractValueMarginsAsOne { get; set; }
    }
}
