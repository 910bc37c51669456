/*
 * Response carrying one resource usages object plus the error and info message lists overridden
 * from ResponseBase.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources.Query
{
    [ProtoContract, DataContract]
    public class GetResourceUsageByResourceIdResponse : ResponseBase
    {
        /// <summary>
        /// Has no initializer, so it is null unless set.
        /// </summary>
        [ProtoMember(1), DataMember]
        public ResourceUsagesDto ResourceUsages { get; set; }

        [ProtoMember(1000), DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001), DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
