/*
 * Request carrying a single Guid, MatrixId.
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
    public class GetMatrixDefinesRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Guid.Empty is what arrives when the sender never set this field.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid MatrixId { get; set; }
    }
}
