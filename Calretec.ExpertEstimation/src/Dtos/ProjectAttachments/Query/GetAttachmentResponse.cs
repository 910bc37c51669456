/*
 * Response holding one attachment's file name, raw bytes, MIME type and a Success flag.
 * GetAttachmentsResponse also uses it as its item type.
 */
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectAttachments.Query
{
    [DataContract]
    [ProtoContract]
    public class GetAttachmentResponse : IResponse
    {
        [DataMember]
        [ProtoMember(1)]
        public string Filename { get; set; }

        /// <summary>
        /// Starts as the shared empty array, and OverwriteList makes protobuf-net replace the array
        /// rather than extend it.
        /// </summary>
        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public byte[] Data { get; set; } = Array.Empty<byte>();

        [DataMember]
        [ProtoMember(3)]
        public string MimeType { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public bool Success { get; set; }
    }
}
