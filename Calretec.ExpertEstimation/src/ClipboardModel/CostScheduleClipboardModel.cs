/*
 * Generic base for copying a cost schedule to the clipboard, typed by its item class. It carries
 * the items together with the resource schedule, take-off sets, matrices, item notes, code
 * schedule and user-defined columns they depend on. The ProtoInclude tags 10001 and 10002 let
 * protobuf-net rebuild a direct or an overhead subclass from data typed as this base. Those tags
 * must not change or be reused.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [DataContract]
    [ProtoContract]
    [ProtoInclude(10001, typeof(DirectCostScheduleClipboardModel))]
    [ProtoInclude(10002, typeof(OverheadCostScheduleClipboardModel))]
    public abstract class CostScheduleClipboardModel<T> : ICostScheduleClipboardModel<T>, IHaveMatrices, IAmAClipboardModel, ICopyUserDefinedColumns where T : CostScheduleItemClipboardModel
    {
        protected CostScheduleClipboardModel()
        {
            // The property initializer and this constructor both set this dictionary. Initializers
            // run first, so the empty instance created here is the one that remains.
            ResourceTakeOffReferenceDependencies = new Dictionary<string, HashSet<string>>();
        }

        [ProtoMember(1)]
        [DataMember]
        public Guid ProjectId { get; set; }

        /// <summary>
        /// OverwriteList makes a deserialized array replace the empty starting array instead of
        /// being merged with it.
        /// </summary>
        [ProtoMember(2, OverwriteList = true)]
        [DataMember]
        public T[] CostScheduleItems { get; set; } = Array.Empty<T>();

        [ProtoMember(3)]
        [DataMember]
        public ResourceScheduleDetailsClipboardModel ResourceScheduleDetails { get; set; }
        
        [ProtoMember(4)]
        [DataMember]
        public List<TakeOffSetClipboardModel> TakeOffSets { get; set; } = new List<TakeOffSetClipboardModel>();
        
        [ProtoMember(5)]
        [DataMember]
        public List<MatrixClipboardModel> Matrices { get; set; } = new List<MatrixClipboardModel>();
        
        [ProtoMember(6)]
        [DataMember]
        public Dictionary<string, HashSet<string>> ResourceTakeOffReferenceDependencies { get; set; } = new Dictionary<string, HashSet<string>>();
        
        [ProtoMember(7)]
        [DataMember]
        public ItemNotesClipboardModel ItemNotes { get; set; }
        
        [ProtoMember(8)]
        [DataMember]
        public CodeScheduleClipboardModel CodeScheduleDetails { get; set; }

        [DataMember]
        [ProtoMember(9, OverwriteList = true)]
        public List<UserDefinedColumnClipboardModel> UserDefinedColumns { get; set; } = new List<UserDefinedColumnClipboardModel>();
        
    }
}
