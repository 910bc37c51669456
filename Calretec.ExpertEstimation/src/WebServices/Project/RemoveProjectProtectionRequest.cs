using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Project
{
    /// <summary>
    /// Removes the password of the current project; Data holds the current password as a transport
    /// payload.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class RemoveProjectProtectionRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public byte[] Data { get; set; } = Array.Empty<byte>();
    }
}
