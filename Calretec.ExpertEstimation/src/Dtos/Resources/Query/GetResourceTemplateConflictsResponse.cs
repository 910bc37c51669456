/*
 * Response listing resource template conflicts, together with the message lists overridden from
 * ResponseBase.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources.Query
{
    [ProtoContract, DataContract]
    public class GetResourceTemplateConflictsResponse : ResponseBase
    {
        /// <summary>
        /// Starts empty. Received conflicts are added to it because no OverwriteList is set.
        /// </summary>
        [ProtoMember(1), DataMember]
        public List<ResourceTemplateConflictDto> ResourceTemplateConflicts { get; set; } = new List<ResourceTemplateConflictDto>();

        /// <summary>
        /// Tags 1000 and 1001 keep the message lists apart from payload tag 1.
        /// </summary>
        [ProtoMember(1000), DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001), DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
