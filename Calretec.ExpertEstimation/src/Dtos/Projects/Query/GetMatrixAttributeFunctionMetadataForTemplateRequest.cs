/*
 * Request carrying one Guid, MatrixId, as protobuf field 1.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Security.Claims;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects.Query
{
    [ProtoContract]
    [DataContract(IsReference = true)]
    public class GetMatrixAttributeFunctionMetadataForTemplateRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Left unset it is Guid.Empty; nothing in this type rejects that value.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid MatrixId { get; set; }

    }
}
