/*
 * Copies one activity into serializable fields. Its id and nested children come from the base
 * constructor. Every collection is copied into a new instance, so the DTO holds the entries as
 * they were when it was built and does not track later changes to the source.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Activities
{
    [DataContract]
    [ProtoContract]
    public class ActivityDto
        : ActivitiesDto
    {
        public ActivityDto() { }

        /// <summary>
        /// base(activity) runs first, so Id and the child Activities are filled before the fields
        /// below. activity, its child list, both allocation maps, Predecessors and Quantities must
        /// all be non-null, or the copying calls throw.
        /// </summary>
        public ActivityDto(IActivity activity) : base(activity)
        {
            ActivityNumber = activity.ActivityNumber;
            Name = activity.Name;
            StartDate = activity.StartDate;
            FinishDate = activity.FinishDate;
            CodeId = activity.CodeId;

            // The copied dictionaries keep the same keys and amounts but are separate objects, so
            // changing one does not change the other.
            DirectCostAllocations = new Dictionary<Guid, decimal>(activity.DirectCostAllocations);
            OverheadCostAllocations = new Dictionary<Guid, decimal>(activity.OverheadCostAllocations);
            Predecessors = activity.Predecessors.ToList();
            ActivityType = activity.ActivityType;
            Quantities = new Dictionary<DateTime, decimal?>(activity.Quantities);
        }

        [DataMember]
        [ProtoMember(1)]
        public int ActivityNumber { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string Name { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public DateTime StartDate { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public DateTime FinishDate { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public Guid? CodeId { get; set; }

        /// <summary>
        /// OverwriteList makes protobuf-net replace the initializer's empty dictionary on
        /// deserialization instead of adding entries to it. The same applies to the other
        /// collections marked this way.
        /// </summary>
        [DataMember]
        [ProtoMember(6, OverwriteList = true)]
        public Dictionary<Guid, decimal> DirectCostAllocations { get; set; } = new Dictionary<Guid, decimal>();

        [DataMember]
        [ProtoMember(7, OverwriteList = true)]
        public Dictionary<Guid, decimal> OverheadCostAllocations { get; set; } = new Dictionary<Guid, decimal>();

        [DataMember]
        [ProtoMember(8, OverwriteList = true)]
        public List<string> Predecessors { get; set; } = new List<string>();

        [DataMember]
        [ProtoMember(9)]
        public ActivityType ActivityType { get; set; }

        /// <summary>
        /// A key with a null value stays distinct from a missing date key.
        /// </summary>
        [DataMember]
        [ProtoMember(10, OverwriteList = true)]
        public Dictionary<DateTime, decimal?> Quantities { get; set; } = new Dictionary<DateTime, decimal?>();
    }
}
