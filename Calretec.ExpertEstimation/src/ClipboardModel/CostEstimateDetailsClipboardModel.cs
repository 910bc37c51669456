/*
 * Holds the body of a cost estimate for the clipboard: its lines, calculation mode, parent
 * quantity, descriptive text and the question and managed defines. Every collection starts empty
 * rather than null, so a model built without them can be iterated and serialized without checks.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    [DataContract]
    public class CostEstimateDetailsClipboardModel : IAmAClipboardModel
    {
        public CostEstimateDetailsClipboardModel()
        {
            Lines = new List<CostEstimateLineClipboardModel>();
            // With OverwriteList set on both define arrays, protobuf-net replaces these empty
            // arrays with the incoming ones instead of merging into them.
            QuestionDefines = Array.Empty<QuestionDefineClipboardModel>();
            ManagedDefines = Array.Empty<ManagedDefineClipboardModel>();
        }

        [ProtoMember(1)]
        [DataMember]
        public List<CostEstimateLineClipboardModel> Lines { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public CostEstimateCalculationMode Mode { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public decimal ParentQuantity { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public string ParentTypeDescription { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public string QuantityDescriptiveText { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public EstimateRepresents EstimateRepresents { get; set; }

        [ProtoMember(7, OverwriteList = true)]
        [DataMember]
        public QuestionDefineClipboardModel[] QuestionDefines { get; set; }

        [ProtoMember(8, OverwriteList = true)]
        [DataMember]
        public ManagedDefineClipboardModel[] ManagedDefines { get; set; }
    }
}
