/*
 * Response listing resource assignment results, with ErrorMessages and InfoMessages tagged 1000
 * and 1001 apart from the payload.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources.Query
{
    [ProtoContract, DataContract]
    public class GetResourceAssignmentsResponse : ResponseBase
    {
        /// <summary>
        /// Starts empty, so a response with no assignments still gives a non-null list.
        /// </summary>
        [ProtoMember(1), DataMember]
        public List<ResourceAssignmentResultDto> ResourceAssignments { get; set; } = new List<ResourceAssignmentResultDto>();

        [ProtoMember(1000), DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001), DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
