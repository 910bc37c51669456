/*
 * Maps one ProjectAttachment to and from a protobuf-net surrogate. The surrogate holds the
 * attachment's id, attachment id, file name, comment, named-cell definitions and the numeric-only
 * import flag. The named-cell definitions are nested as a NamedCellDefineListSurrogate, so
 * serializing an attachment also carries that list through its own surrogate contract. Null
 * converts to null in both directions.
 */
using ProtoBuf;
using System;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ProjectAttachmentSurrogate
    {
        [ProtoMember(1)] public Guid Id { get; }

        /// <summary>
        /// AttachmentId is a separate Guid from Id, and both are carried so each survives a round
        /// trip.
        /// </summary>
        [ProtoMember(2)] public Guid AttachmentId { get; }

        [ProtoMember(3)] public string FileName { get; }

        [ProtoMember(4)] public string Comment { get; }

        [ProtoMember(5)] public NamedCellDefineListSurrogate NamedCellDefineList { get; }

        [ProtoMember(6)] public bool ImportNumericNamedCellsOnly { get; }

        public ProjectAttachmentSurrogate()
        {
        }

        public ProjectAttachmentSurrogate(Guid id,
            Guid attachmentId,
            string fileName,
            string comment,
            NamedCellDefineListSurrogate namedCellDefineList,
            bool importNumericNamedCellsOnly)
        {
            Id = id;
            AttachmentId = attachmentId;
            FileName = fileName;
            Comment = comment;
            NamedCellDefineList = namedCellDefineList;
            ImportNumericNamedCellsOnly = importNumericNamedCellsOnly;
        }

        public static implicit operator ProjectAttachmentSurrogate(ProjectAttachment value)
        {
            // value.NamedCellDefineList is passed to the NamedCellDefineListSurrogate parameter,
            // so on the way out it is converted to that surrogate type.
            return value != null
                ? new ProjectAttachmentSurrogate(value.Id,
                    value.AttachmentId,
                    value.FileName,
                    value.Comment,
                    value.NamedCellDefineList,
                    value.ImportNumericNamedCellsOnly)
                : null;
        }
        
        public static implicit operator ProjectAttachment(ProjectAttachmentSurrogate value)
        {
            // Id is not a constructor parameter, so it is restored through the initializer after
            // the attachment is built; the other five values go in by position.
            return value != null
                ? new ProjectAttachment(value.AttachmentId, value.FileName, value.Comment, value.NamedCellDefineList, value.ImportNumericNamedCellsOnly)
                {
                    Id = value.Id
                }
                : null;
        }
    }
}
