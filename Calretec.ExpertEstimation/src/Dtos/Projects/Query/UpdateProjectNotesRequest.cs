/*
 * Request carrying project notes as raw bytes; OverwriteList makes protobuf replace the default
 * empty array instead of appending to it.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects.Query
{
    [DataContract]
    [ProtoContract]
    public class UpdateProjectNotesRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public byte[] ProjectNotes { get; set; } = Array.Empty<byte>();
    }
}
