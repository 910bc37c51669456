/*
 * Sends log files as a byte array but shows them to callers as a Stream. The serializers see only
 * LogFileBytes, which LogFiles wraps on read and fills by copying on write.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Diagnostics.Query
{
    [ProtoContract]
    [DataContract]
    public class GetLogFilesResponse : ResponseBase
    {
        [ProtoIgnore]
        public Stream LogFiles
        {
            // Each read returns a new MemoryStream over the current bytes, so every caller starts
            // at position zero and does not disturb the others.
            get => new MemoryStream(LogFileBytes);
            set
            {
                // The setter copies from the stream's current position to its end, so a stream
                // that was already partly read contributes only its remainder.
                using (MemoryStream ms = new MemoryStream())
                {
                    value.CopyTo(ms);
                    LogFileBytes = ms.ToArray();
                }
            }
        }

        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        //maps to LogFiles
        public byte[] LogFileBytes { get; set; } = Array.Empty<byte>();

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }

    [ProtoContract]
    internal struct ByteBuffer
    {
        [ProtoMember(1, IsPacked = true)]
        public byte[] Data { get; set; }
    }
}
