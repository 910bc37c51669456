/*
 * Holds one resource type's name, built-in and group flags and two margin percentages, serialized
 * under the data contract name ResourceType.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [Serializable]
    [DataContract(Name = "ResourceType", Namespace = "http://vendor.example/ExpertEstimation")]
    public class ResourceTypeExportModel
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool IsBuiltIn { get; set; }

        /// <summary>
        /// Plain decimal with no range or scale enforced here.
        /// </summary>
        [DataMember]
        public decimal RiskOpportunitiesMarginPercentage { get; set; }

        [DataMember]
        public decimal PremarginAdjustmentsMarginPercentage { get; set; }

        [DataMember]
        public bool IsGroup { get; set; }
    }
}
