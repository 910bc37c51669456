/*
 * Returns the removed comparison items as SubcontractorComparisonItemReinsertDto records, together
 * with error and info message lists. A client can hand those records to the reinsert call later.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    [DataContract]
    [ProtoContract]
    public sealed class RemoveComparisonItemsResponse : ResponseBase
    {
        /// <summary>
        /// OverwriteList makes protobuf-net swap out the initial empty array rather than extend it.
        /// Without any entries on the wire, the property remains an empty array, so iteration needs
        /// no null check.
        /// </summary>
        [DataMember()]
        [ProtoMember(1, OverwriteList = true)]
        public SubcontractorComparisonItemReinsertDto[] SubcontractorComparisonItems { get; set; } = Array.Empty<SubcontractorComparisonItemReinsertDto>();
        [DataMember()]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [DataMember()]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
