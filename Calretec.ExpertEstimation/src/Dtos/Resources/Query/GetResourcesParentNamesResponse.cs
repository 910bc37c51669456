/*
 * Response listing resources with their references, plus the error and info message lists
 * overridden from ResponseBase.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources.Query
{
    [ProtoContract, DataContract]
    public class GetResourcesParentNamesResponse : ResponseBase
    {
        /// <summary>
        /// Starts empty. Received items are added to it because no OverwriteList is set.
        /// </summary>
        [ProtoMember(1), DataMember]
        public List<ResourceWithReferenceDto> Resources { get; set; } = new List<ResourceWithReferenceDto>();

        /// <summary>
        /// Both message lists start empty, so they can be read without a null check unless they are
        /// assigned null.
        /// </summary>
        [ProtoMember(1000), DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001), DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
