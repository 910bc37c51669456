/*
 * Maps a scheduling activity to a protobuf-net contract and back, along with its child activities,
 * cost allocations, predecessors and dated quantities. The implicit operators walk the activity
 * tree recursively, so converting the root converts every descendant, and both map null to null.
 * The numbers in ProtoMember are the field tags in stored data. Changing or reusing one makes
 * earlier data read into the wrong member or be lost.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ActivitySurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public int UniqueId { get; }

        [ProtoMember(3)]
        public int ActivityNumber { get; }

        [ProtoMember(4)]
        public string Name { get; }

        [ProtoMember(5)]
        public DateTime StartDate { get; }

        [ProtoMember(6)]
        public DateTime FinishDate { get; }

        /// <summary>
        /// Children are nested ActivitySurrogate messages, so each conversion runs once per
        /// activity at every level of the tree.
        /// </summary>
        [ProtoMember(7)]
        public List<ActivitySurrogate> Activities { get; }

        [ProtoMember(8)]
        public Dictionary<Guid, decimal> DirectCostAllocations { get; }

        [ProtoMember(9)]
        public Dictionary<Guid, decimal> OverheadCostAllocations { get; }

        [ProtoMember(10)]
        public string[] Predecessors { get; }

        [ProtoMember(11)]
        public ActivityType ActivityType { get; }

        [ProtoMember(12)]
        public Guid? CodeId { get; }

        [ProtoMember(13)]
        public Dictionary<DateTime, decimal?> Quantities { get; }

        /// <summary>
        /// Parameterless constructor for deserialization. Empty collections are written as no
        /// entries, so these defaults keep each member non-null when a message omits it.
        /// </summary>
        public ActivitySurrogate()
        {
            Activities = new List<ActivitySurrogate>();
            DirectCostAllocations = new Dictionary<Guid, decimal>();
            OverheadCostAllocations = new Dictionary<Guid, decimal>();
            Predecessors = Array.Empty<string>();
            Quantities = new Dictionary<DateTime, decimal?>();
        }

        public ActivitySurrogate(Guid id, int uniqueId, int activityNumber, string name, DateTime startDate, DateTime finishDate,
            List<ActivitySurrogate> activities, Dictionary<Guid, decimal> directCostAllocations,
            Dictionary<Guid, decimal> overheadCostAllocations, string[] predecessors, ActivityType activityType, Guid? codeId,
            Dictionary<DateTime, decimal?> quantities)
        {
            Id = id;
            UniqueId = uniqueId;
            ActivityNumber = activityNumber;
            Name = name;
            StartDate = startDate;
            FinishDate = finishDate;
            Activities = activities;
            DirectCostAllocations = directCostAllocations;
            OverheadCostAllocations = overheadCostAllocations;
            Predecessors = predecessors;
            ActivityType = activityType;
            CodeId = codeId;
            Quantities = quantities;
        }

        /// <summary>
        /// Child activities are converted recursively, so the whole tree below the activity is
        /// stored with it.
        /// </summary>
        public static implicit operator ActivitySurrogate(Activity value)
        {
            // The three dictionaries are copied into new ones, so later changes to the entity's
            // maps don't reach the surrogate. The Predecessors array is passed by reference and
            // stays shared. Example: a root with two children, each having one child, makes this
            // operator run five times.
            return value == null ? null : new ActivitySurrogate(
                value.Id,
                value.UniqueId,
                value.ActivityNumber,
                value.Name,
                value.StartDate,
                value.FinishDate,
                value.Activities.Select(i => (ActivitySurrogate)(Activity)i).ToList(),
                new Dictionary<Guid, decimal>(value.DirectCostAllocations),
                new Dictionary<Guid, decimal>(value.OverheadCostAllocations),
                value.Predecessors,
                value.ActivityType,
                value.CodeId,
                new Dictionary<DateTime, decimal?>(value.Quantities));
        }

        /// <summary>
        /// The constructor gives the activity a new id, so the stored one is put back afterwards.
        /// </summary>
        public static implicit operator Activity(ActivitySurrogate value)
        {
            // A null child list is read as empty, and each child goes back through this same
            // operator, so the whole stored tree is rebuilt. The surrogate's dictionaries and
            // predecessor array are handed to the constructor without being copied here.
            return value == null ? null : new Activity(
                    value.UniqueId,
                    value.ActivityNumber,
                    value.Name,
                    value.StartDate,
                    value.FinishDate,
                    (value.Activities ?? new List<ActivitySurrogate>()).Select(i => (Activity)i).ToList(),
                    value.DirectCostAllocations,
                    value.OverheadCostAllocations,
                    value.Predecessors,
                    value.ActivityType,
                    value.CodeId,
                    value.Quantities)
                { Id = value.Id };
        }
    }
}
