/*
 * Response with one ProjectPropertiesDto payload alongside the error and info message lists,
 * readable by protobuf-net and DataContractSerializer.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects.Query
{
    /// <summary>
    /// IsReference = true makes DataContractSerializer write instances with an id, so repeated
    /// references to one instance are preserved.
    /// </summary>
    [ProtoContract]
    [DataContract(IsReference = true)]
    public class GetProjectPropertiesResponse : ResponseBase
    {
        /// <summary>
        /// Null until assigned, since only the message lists have initializers.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public ProjectPropertiesDto ProjectProperties { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
