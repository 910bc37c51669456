using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Matrices
{
    /// <summary>
    ///     Data transfer object for MatrixItemConflict
    /// </summary>
    [Serializable]
    [ProtoContract]
    [DataContract]
    public class MatrixItemConflictDto
    {
        /// <summary>
        /// Links the conflict back to the clipboard item that produced it.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid ClipboardModelId { get; set; }

        /// <summary>
        ///     Indicates the type of conflict detected on paste import.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public MatrixItemConflictType Conflict { get; set; }

        /// <summary>
        ///     (When the conflict is at the cell level) This is a convenience attribute to display to the user the key in the potential conflict scenario.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public string ExistingMatrixItemName { get; set; }

        /// <summary>
        ///     (When the conflict is at the cell level) The potential vertical axis for where the existing/conflicting template might be present.
        /// </summary>
        [ProtoMember(4)]
        [DataMember]
        public int ExistingVertical { get; set; }

        /// <summary>
        ///     (When the conflict is at the cell level) The potential horizontal axis for where the existing/conflicting template might be present.
        /// </summary>
        [ProtoMember(5)]
        [DataMember]
        public int ExistingHorizontal { get; set; }

        /// <summary>
        ///     (When the conflict is at the cell level) The description of differences between the 
        ///     potential conflicting template (that exists) and the clipboard item (that is being considered for paste).
        /// </summary>
        [ProtoMember(6)]
        [DataMember]
        public string ExistingDifferences { get; set; }

        /// <summary>
        /// The counterpart of ExistingDifferences, holding the differences on the clipboard side.
        /// </summary>
        [ProtoMember(7)]
        [DataMember]
        public string NewDifferences { get; set; }

        /// <summary>
        ///     (When the conflict is at the item level) The description of the name-conflict between the Paste-item and the Matrix-template-name that exists in the copy-target
        /// </summary>
        [ProtoMember(8)]
        [DataMember]
        public string NameConflict { get; set; }
    }
}
