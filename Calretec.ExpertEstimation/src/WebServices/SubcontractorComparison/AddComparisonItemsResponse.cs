/*
 * Returns the GUIDs of the subcontractor comparison items that were added, along with the error
 * and info message lists that override ResponseBase.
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
    public sealed class AddComparisonItemsResponse : ResponseBase
    {
        /// <summary>
        /// OverwriteList makes protobuf-net replace the empty array from the initializer instead of
        /// appending to it. If no ids arrive, the property stays an empty array rather than null.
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
