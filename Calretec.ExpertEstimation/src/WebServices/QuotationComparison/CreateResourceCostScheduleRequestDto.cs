using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Quotations;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.QuotationComparison
{
    /// <summary>
    /// One cost schedule item to create a resource for from a quotation comparison: the item, the
    /// resource folder (null for the default folder) and whether the resource is added to the item's
    /// cost estimate.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class CreateResourceCostScheduleRequestDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid ScheduleId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid? FolderId { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public bool AddInCostEstimate { get; set; }
    }
}
