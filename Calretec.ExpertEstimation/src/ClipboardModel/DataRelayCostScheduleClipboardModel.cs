/*
 * Clipboard payloads for relaying cost schedule items from another project. An abstract base
 * carries the supporting resource schedule, take-off sets, matrices, reference dependencies, item
 * notes, code schedule and the source project id. Direct and overhead subclasses each add an array
 * of relayed items typed to their kind. Protobuf tags 1001 and 1002 let data typed as the base
 * restore the correct subclass.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    [DataContract]
    [ProtoInclude(1001, typeof(DataRelayDirectCostScheduleClipboardModel))]
    [ProtoInclude(1002, typeof(DataRelayOverheadCostScheduleClipboardModel))]
    public abstract class DataRelayCostScheduleClipboardModel : IAmAClipboardModel, IHaveMatrices
    {
        protected DataRelayCostScheduleClipboardModel()
        {
            // The dependency dictionary has no initializer, so this assignment is what guarantees
            // it is not null after construction.
            ResourceTakeOffReferenceDependencies = new Dictionary<string, HashSet<string>>();
        }

        /// <summary>
        /// Numbering in the base starts at 2, and field 1 is used in each subclass for
        /// DataRelayItems.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public ResourceScheduleDetailsClipboardModel ResourceScheduleDetails { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public List<TakeOffSetClipboardModel> TakeOffSets { get; set; }  = new List<TakeOffSetClipboardModel>();

        [ProtoMember(4)]
        [DataMember]
        public List<MatrixClipboardModel> Matrices { get; set; } = new List<MatrixClipboardModel>();

        [ProtoMember(5)]
        [DataMember]
        public Dictionary<string, HashSet<string>> ResourceTakeOffReferenceDependencies { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public ItemNotesClipboardModel ItemNotes { get; set; }

        [ProtoMember(7)]
        [DataMember]
        public CodeScheduleClipboardModel CodeScheduleDetails { get; set; }

        /// <summary>
        /// Identifies the project the relayed items were copied from, as opposed to the project
        /// they are pasted into.
        /// </summary>
        [ProtoMember(8)]
        [DataMember]
        public Guid SourceProjectId { get; set; }
    }

    [Serializable]
    [ProtoContract]
    [DataContract]
    public class DataRelayDirectCostScheduleClipboardModel : DataRelayCostScheduleClipboardModel
    {
        public DataRelayDirectCostScheduleClipboardModel()
        {
            // The array starts empty, and OverwriteList on the member makes a deserialized array
            // replace it rather than merge with it.
            DataRelayItems = Array.Empty<DataRelayDirectCostScheduleItemClipboardModel>();
        }

        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public DataRelayDirectCostScheduleItemClipboardModel[] DataRelayItems { get; set; }
    }

    [Serializable]
    [ProtoContract]
    [DataContract]
    public class DataRelayOverheadCostScheduleClipboardModel : DataRelayCostScheduleClipboardModel
    {
        public DataRelayOverheadCostScheduleClipboardModel()
        {
            // Same empty start as the direct variant, also replaced wholesale on deserialization
            // through OverwriteList.
            DataRelayItems = Array.Empty<DataRelayOverheadCostScheduleItemClipboardModel>();
        }

        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public DataRelayOverheadCostScheduleItemClipboardModel[] DataRelayItems { get; set; }
    }
}
