/*
 * Request carrying one Guid, ProjectIdToScan, as protobuf field 1 and a DataContract member.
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
    public class HaveProjectResourcesBeenCalculatedRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Guid.Empty when the sender leaves it unset.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid ProjectIdToScan { get; set; }
    }
}
