/*
 * Stores an uploaded file's name, MIME type and raw bytes as a persisted aggregate, serialized
 * through a protobuf surrogate.
 */
using ProtoBuf;
using System;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.AttachmentAggregate
{
    [ProtoContract(Surrogate = typeof(AttachmentSurrogate))]
    public class Attachment : Aggregate, IGetPersisted
    {
        /// <summary>
        /// Defaults to an empty array, so an instance made with the parameterless constructor has
        /// zero bytes rather than null.
        /// </summary>
        public byte[] Data { get; set; } = Array.Empty<byte>();

        public Attachment()
        {

        }

        public Attachment(Guid id, string filename, string mimeType, byte[] data) : base(id)
        {
            Filename = filename;
            MimeType = mimeType;
            Data = data;
        }

        public string Filename { get; set; }

        public string MimeType { get; set; }
    }
}
