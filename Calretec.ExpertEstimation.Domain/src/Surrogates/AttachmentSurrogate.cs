/*
 * Carries an attachment's id, file name, MIME type, content bytes and version through protobuf
 * serialization, converting implicitly to and from the attachment entity with null mapped to null.
 */
using System;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class AttachmentSurrogate
    {
        /// <summary>
        /// Starting Data as an empty array means an instance that receives no content still holds
        /// zero bytes rather than null.
        /// </summary>
        public AttachmentSurrogate() { Data = new byte[0]; }

        public AttachmentSurrogate(Guid id, string filename, string mimeType, byte[] data, int version)
        {
            Id = id;
            Filename = filename;
            MimeType = mimeType;
            Data = data;
            Version = version;
        }

        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public string Filename { get; }

        [ProtoMember(3)]
        public string MimeType { get; }

        [ProtoMember(4)]
        public byte[] Data { get; }

        [ProtoMember(5)]
        public int Version { get; }

        public static implicit operator AttachmentSurrogate(Entities.AttachmentAggregate.Attachment value)
        {
            if (value == null) return null;

            return new AttachmentSurrogate(value.Id, value.Filename, value.MimeType, value.Data, value.Version);
        }

        public static implicit operator Entities.AttachmentAggregate.Attachment(AttachmentSurrogate value)
        {
            if (value == null) return null;

            // The entity constructor takes no version, so Version is applied through the object
            // initializer after construction; the surrogate's own byte array is handed over rather
            // than a new one.
            return new Entities.AttachmentAggregate.Attachment(value.Id, value.Filename, value.MimeType, value.Data) { Version = value.Version };
        }
    }
}
