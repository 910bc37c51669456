/*
 * Top-level clipboard payload for a copied cost estimate. It bundles the estimate details with the
 * resource schedule, take-off sets, matrices and code schedule the estimate relies on, along with
 * the project, parent and source it came from. Each member has a fixed protobuf field number next
 * to its data-contract attribute. Those numbers must stay the same for stored or in-flight
 * clipboard data to read back into the same properties.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    [DataContract]
    public class CostEstimateClipboardModel : IAmAClipboardModel, IHaveMatrices
    {
        public CostEstimateClipboardModel()
        {
            // Every new instance gets a fresh Id, so two separately built models differ unless one
            // is assigned afterwards.
            Id = Guid.NewGuid();
            // This dictionary has no property initializer, so this assignment is the only thing
            // that keeps it from being null after construction.
            ResourceTakeOffReferenceDependencies = new Dictionary<string, HashSet<string>>();
        }

        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid ProjectId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public CostEstimateDetailsClipboardModel CostEstimate { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public ResourceScheduleDetailsClipboardModel ResourceScheduleDetails { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public List<TakeOffSetClipboardModel> TakeOffSets { get; set; } = new List<TakeOffSetClipboardModel>();

        [ProtoMember(6)]
        [DataMember]
        public Dictionary<string, HashSet<string>> ResourceTakeOffReferenceDependencies { get; set; }

        [ProtoMember(7)]
        [DataMember]
        public List<MatrixClipboardModel> Matrices { get; set; } = new List<MatrixClipboardModel>();

        [ProtoMember(8)]
        [DataMember]
        public CodeScheduleClipboardModel CodeScheduleDetails { get; set; }

        [ProtoMember(9)]
        [DataMember]
        public Guid ParentId { get; set; }

        [ProtoMember(10)]
        [DataMember]
        public CostEstimateSource Source { get; set; }
    }
}
