/*
 * Pairs a unit name with a decimal multiplier and a free-text comment, serialized under the data
 * contract name ResourceUnitPerUnit.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [Serializable]
    [DataContract(Name = "ResourceUnitPerUnit", Namespace = "http://vendor.example/ExpertEstimation")]

    public class ResourceUnitPerUnitExportModel
    {
        [DataMember]
        public string Unit { get; set; }

        [DataMember]
        public decimal UnitMultiplier { get; set; }

        [DataMember]
        public string Comment { get; set; }
    }
}
