/*
 * Returns the ids of comparisons that were reinserted as a list of GUIDs, together with the error
 * and info message lists inherited from ResponseBase.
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
    public class ReInsertComparisonsResponse : ResponseBase
    {
        /// <summary>
        /// This property lacks OverwriteList, so protobuf-net adds incoming ids to the list the
        /// initializer created. Because that list starts empty, the result holds only the received
        /// ids.
        /// </summary>
        [DataMember()]
        [ProtoMember(1)]
        public List<Guid> ReInsertedComparisonIds { get; set; } = new List<Guid>();
        [ProtoMember(1000)]
        [DataMember()]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember()]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
