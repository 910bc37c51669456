/*
 * Request carrying a ProjectId, a ScheduledCalculationType and a second Guid named Id, as protobuf
 * fields 1 to 3.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Security.Claims;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Dtos.Projects.Query
{
    [ProtoContract]
    [DataContract(IsReference = true)]
    public class HasScheduledCalculationsRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid ProjectId { get; set; }

        /// <summary>
        /// An unset CalculationType arrives as the enum value 0.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public ScheduledCalculationType CalculationType { get; set; }

        /// <summary>
        /// Separate from ProjectId; both are Guid.Empty when unset.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public Guid Id { get; set; }
    }
}
