/*
 * Response returning resource lookups as ResourceDto items, with ErrorMessages and InfoMessages
 * tagged 1000 and 1001.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Resource;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources.Query
{
    [ProtoContract, DataContract]
    public class GetResourceLookupsResponse : ResponseBase
    {
        /// <summary>
        /// Starts empty. Without OverwriteList, received items are added to this list.
        /// </summary>
        [ProtoMember(1), DataMember]
        public List<ResourceDto> Resources { get; set; } = new List<ResourceDto>();

        [ProtoMember(1000), DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001), DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
