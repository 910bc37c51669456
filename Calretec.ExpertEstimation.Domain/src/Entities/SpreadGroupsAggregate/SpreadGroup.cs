/*
 * A spread group entity: a name, a unit and a description, plus the Ids of the direct cost
 * schedules assigned to it. The constructors chain so that each overload builds on a smaller one,
 * and the Id list is always created before any Ids are added. Name, unit and description change
 * only through setters that take a project Id, do nothing when the value is unchanged, and
 * otherwise raise a domain fact. Schedule Ids are added and removed without raising any fact.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Facts.SpreadGroups;
using Calretec.ExpertEstimation.Domain.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Entities.SpreadGroupsAggregate
{
    [ProtoContract(Surrogate = typeof(SpreadGroupSurrogate))]
    public class SpreadGroup : Entity, ISpreadGroup
    {
        /// <summary>
        /// Backing list for AssignedDirectCostScheduleIds. Being readonly fixes the list object,
        /// but its contents still change through the add and remove methods.
        /// </summary>
        private readonly List<Guid> _assignedDirectCostScheduleIds; 

        public SpreadGroup()
        {
            _assignedDirectCostScheduleIds = new List<Guid>();
        }

        /// <summary>
        /// Id is not set here. The overloads that take an id assign it after the chained
        /// constructors have run.
        /// </summary>
        public SpreadGroup(string name)
        {
            Name = name;
            _assignedDirectCostScheduleIds = new List<Guid>();
        }

        public SpreadGroup(string name, string unit, string description)
        : this(name)
        {
            Description = description;
            Unit = unit;
        }

        public SpreadGroup(Guid id, string name, string unit, string description)
        : this(name, unit, description)
        {
            Id = id;
        }

        /// <summary>
        /// A null sequence is accepted and leaves the list empty. The Ids are copied in as given,
        /// so duplicates in the input are kept, and later changes to the caller's collection do not
        /// reach this group.
        /// </summary>
        public SpreadGroup(string name, string unit, string description, IEnumerable<Guid> assignedDirectCostScheduleIds)
        : this(name, unit, description)
        {
            if (assignedDirectCostScheduleIds != null)
            {
                _assignedDirectCostScheduleIds.AddRange(assignedDirectCostScheduleIds);
            }
        }

        /// <summary>
        /// Restores a stored group: it chains to the overload that fills the schedule Ids, then
        /// sets Id last.
        /// </summary>
        [JsonConstructor]
        public SpreadGroup(Guid id, string name, string unit, string description, IEnumerable<Guid> assignedDirectCostScheduleIds)
        : this(name, unit, description, assignedDirectCostScheduleIds)
        {
            Id = id;
        }

        public string Name { get; private set; }
        public string Description { get; private set; }
        public string Unit { get; private set; }

        /// <summary>
        /// Returns the live list typed as IEnumerable, so a caller holding it sees later additions
        /// and removals.
        /// </summary>
        public IEnumerable<Guid> AssignedDirectCostScheduleIds => _assignedDirectCostScheduleIds;

        /// <summary>
        /// String == compares exactly and case-sensitively, so changing only the letter case counts
        /// as a rename and raises the fact. The old name is captured before assignment so that
        /// SpreadGroupRenamed carries it alongside the group, which already holds the new name.
        /// Uniqueness is not checked here; SpreadGroups.SetSpreadGroupName checks it before calling
        /// this.
        /// </summary>
        public void SetName(Guid projectId, string name)
        {
            if (name == Name)
            {
                return;
            }

            var oldName = Name;
            Name = name;
            DomainFacts.Raise(new SpreadGroupRenamed(projectId, this, oldName));
        }

        /// <summary>
        /// Uses the same no-change check as SetName. The raised fact carries the group itself, not
        /// the previous unit.
        /// </summary>
        public void SetUnit(Guid projectId, string unit)
        {
            if (unit == Unit)
            {
                return;
            }

            Unit = unit;
            DomainFacts.Raise(new SpreadGroupChangedUnit(projectId, this));
        }

        public void SetDescription(Guid projectId, string description)
        {
            if (description == Description)
            {
                return;
            }

            Description = description;
            DomainFacts.Raise(new SpreadGroupChangedDescription(projectId, this));
        }

        /// <summary>
        /// Adding an Id that is already present does nothing, so repeated calls leave a single
        /// copy.
        /// </summary>
        public void AddDirectCostScheduleId(Guid directCostScheduleId)
        {
            if (_assignedDirectCostScheduleIds.Contains(directCostScheduleId))
            {
                return;
            }

            _assignedDirectCostScheduleIds.Add(directCostScheduleId);
        }

        /// <summary>
        /// Ids that are not assigned are ignored. List.Remove removes only the first match, which
        /// is the only match when every Id came through AddDirectCostScheduleId.
        /// </summary>
        public void RemoveDirectCostScheduleIdIfItIsAssigned(Guid directCostScheduleId)
        {
            if (!_assignedDirectCostScheduleIds.Contains(directCostScheduleId))
            {
                return;
            }

            _assignedDirectCostScheduleIds.Remove(directCostScheduleId);
        }
    }
}
