/*
 * Returns the GUIDs of reinserted subcontractor comparison items. Its layout matches
 * AddComparisonItemsResponse: an array on tag 1 plus error and info lists on tags 1000 and 1001.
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
    public sealed class ReinsertComparisonItemsResponse : ResponseBase
    {
        /// <summary>
        /// OverwriteList replaces the initial empty array on deserialization rather than appending
        /// to it. An empty payload leaves Array.Empty in place, so the value is never null after
        /// construction.
        /// </summary>
        [DataMember()]
        [ProtoMember(1, OverwriteList = true)]
        public Guid[] SubcontractorComparisonItemIds { get; set; } = Array.Empty<Guid>();
        [DataMember()]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [DataMember()]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }

}
