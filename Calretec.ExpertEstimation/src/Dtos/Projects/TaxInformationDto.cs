/*
 * Sales tax settings: the tax name and rate, and whether provisional sum values already include
 * tax. Serialized by protobuf field number and as DataContract members.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
    [ProtoContract]
    [DataContract]
    public class TaxInformationDto
    {
        [ProtoMember(1)]
        [DataMember]
        public bool ProvisionalSumValuesAreInclusiveOfTax { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public decimal SalesTaxRate { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string SalesTaxName { get; set; }
    }
}
