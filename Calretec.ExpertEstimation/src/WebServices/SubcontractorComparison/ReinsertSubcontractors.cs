/*
 * Returns the GUIDs of reinserted subcontractors together with error and info message lists.
 * Unlike its neighbours, the type name has no Response suffix, but it still derives from
 * ResponseBase.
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
    public class ReinsertSubcontractors : ResponseBase
    {
        /// <summary>
        /// Received ids are appended to the list created by the initializer. Because that list
        /// starts empty, the result holds exactly the sent ids.
        /// </summary>
        [DataMember()]
        [ProtoMember(1)]
        public List<Guid> ReinsertedSubcontractorIds { get; set; } = new List<Guid>();
        [ProtoMember(1000)]
        [DataMember()]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember()]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
