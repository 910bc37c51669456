/*
 * Pairs a copied matrix item from the clipboard with a conflict classification, forming one entry
 * of a paste into a matrix.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using ProtoBuf;
using System.Runtime.Serialization;


namespace Calretec.ExpertEstimation.Dtos.Matrices
{
    /// <summary>
    ///     Data transfer object for MatrixItemPasteRequest
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class MatrixItemPasteRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public MatrixItemClipboardModel ClipboardModel { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public MatrixItemConflictType Conflict { get; set; }
    }
}
