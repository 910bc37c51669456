/*
 * Request carrying a MatrixId and two decimal coordinates, Horizontal and Vertical, under protobuf
 * fields 1 to 3.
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
    public class GetMatrixItemAttributeFunctionMetadataRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid MatrixId { get; set; }

        /// <summary>
        /// Decimal keeps calvetro values across both serializers; unset coordinates arrive as 0.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public decimal Horizontal { get; set; }

        /// <summary>
        /// Read together with Horizontal; a request with only Horizontal set sends Vertical as 0.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public decimal Vertical { get; set; }

    }
}
