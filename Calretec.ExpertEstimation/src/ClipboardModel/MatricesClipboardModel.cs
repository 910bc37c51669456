/*
 * Bundles a project id, a list of matrices, resource schedule details, take-off sets and code sets
 * into one clipboard payload.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [DataContract]
    [ProtoContract]
    public class MatricesClipboardModel : IAmAClipboardModel
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid ProjectId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public List<MatrixClipboardModel> Matrices { get; set; } = new List<MatrixClipboardModel>();

        /// <summary>
        /// Has no initializer, so unlike the collection members it stays null until set.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public ResourceScheduleDetailsClipboardModel ResourceScheduleDetails { get; set; }

        /// <summary>
        /// An array rather than a list: it starts as the shared empty array, so callers replace it
        /// instead of adding to it.
        /// </summary>
        [ProtoMember(4)]
        [DataMember]
        public TakeOffSetClipboardModel[] TakeOffSets { get; set; } = Array.Empty<TakeOffSetClipboardModel>();

        [ProtoMember(5)]
        [DataMember]
        public List<CodeSetClipboardModel> CodeSets { get; set; } = new List<CodeSetClipboardModel>();
    }
}
