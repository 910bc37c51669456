/*
 * Describes a change to named cells of one spreadsheet inside a project, and is marked for both
 * DataContractSerializer and protobuf-net.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class NamedCellUpdateMessage : ProjectScopedMessage
    {
        public NamedCellUpdateMessage() : base(Guid.Empty) { }

        public NamedCellUpdateMessage(Guid projectId, Guid spreadsheetId) : base(projectId)
        {
            this.SpreadsheetId = spreadsheetId;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid SpreadsheetId { get; set; }

        /// <summary>
        /// Neither constructor assigns this, so a sender sets it after construction; otherwise it
        /// stays null.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public SpreadsheetDefineUpdateDto SpreadsheetDefines { get; set; }
    }
}
