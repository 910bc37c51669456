/*
 * Holds three separate lists of supplier name strings, for resources, subcontract comparisons and
 * quotation comparisons. Each list is initialised empty, so none is null by default.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Suppliers
{
    [DataContract]
    [ProtoContract]
    public class SuppliersInfoDto
    {
        [DataMember]
        [ProtoMember(1)]
        public List<string> ResourceSuppliers { get; set; } = new List<string>();

        [DataMember]
        [ProtoMember(2)]
        public List<string> SubcontractComparisonSuppliers { get; set; } = new List<string>();

        [DataMember]
        [ProtoMember(3)]
        public List<string> QuotationComparisonSuppliers { get; set; } = new List<string>();
    }
}
