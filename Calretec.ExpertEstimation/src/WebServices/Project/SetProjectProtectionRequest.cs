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
    /// Sets or changes the password and read-only access of the current project. The passwords travel
    /// as transport payloads; the two update flags say which of the settings change.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class SetProjectProtectionRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public byte[] Data { get; set; } = Array.Empty<byte>();

        [DataMember]
        [ProtoMember(2)]
        public byte[] PreviousData { get; set; } = Array.Empty<byte>();

        [DataMember]
        [ProtoMember(3)]
        public bool AllowReadOnlyAccess { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public bool? PreviousAllowReadOnlyAccess { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public bool UpdatePassword { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public bool UpdateAccess { get; set; }
    }
}
