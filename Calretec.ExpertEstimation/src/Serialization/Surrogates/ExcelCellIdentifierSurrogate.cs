/*
 * Maps an ExcelCellIdentifier to a protobuf contract holding the attachment id, spreadsheet name
 * and cell name, and back again. Null stays null in both directions, so an absent identifier
 * round-trips as absent.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;

namespace Calretec.ExpertEstimation.Serialization.Surrogates
{
    [ProtoContract]
    public class ExcelCellIdentifierSurrogate
    {
        /// <summary>
        /// The setters are private, so only the conversion operator here and protobuf-net while
        /// deserializing assign them.
        /// </summary>
        [ProtoMember(1)] public Guid AttachmentId { get; private set; }

        [ProtoMember(2)] public string SpreadsheetName { get; private set; }

        [ProtoMember(3)] public string NameCell { get; private set; }

        public static implicit operator ExcelCellIdentifierSurrogate(ExcelCellIdentifier value)
        {
            return value == null
                ? null
                : new ExcelCellIdentifierSurrogate
                {
                    AttachmentId = value.AttachmentId, NameCell = value.NameCell, SpreadsheetName = value.SpreadsheetName
                };
        }

        public static implicit operator ExcelCellIdentifier(ExcelCellIdentifierSurrogate value)
        {
            return value == null
                ? null
                : new ExcelCellIdentifier(value.AttachmentId, value.SpreadsheetName, value.NameCell);
        }
    }
}
