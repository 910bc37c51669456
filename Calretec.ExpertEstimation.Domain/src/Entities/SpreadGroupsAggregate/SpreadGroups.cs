/*
 * The per-project collection of spread groups, which is where unique group names are enforced.
 * Every AddGroup overload passes a factory to DoAdd. DoAdd checks the name, then builds and stores
 * the group, then raises an added fact followed by a count fact. DeleteGroups removes groups by Id
 * and raises one fact for the whole batch plus a count fact. Renames go through
 * SetSpreadGroupName, which checks uniqueness against the other groups before calling the group's
 * own SetName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Facts.SpreadGroups;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Entities.SpreadGroupsAggregate
{
    [ProtoContract(Surrogate = typeof(SpreadGroupsSurrogate))]
    public class SpreadGroups : OneToOneAggregateOfAProject
    {
        /// <summary>
        /// Concrete groups are kept here, while Items exposes them to outside code only as
        /// ISpreadGroup.
        /// </summary>
        private readonly List<SpreadGroup> _items;

        public SpreadGroups()
        {
            _items = new List<SpreadGroup>();
        }

        public SpreadGroups(Guid projectId)
            : base(projectId)
        {
            _items = new List<SpreadGroup>();
        }

        /// <summary>
        /// Json.NET restore path. A null items value yields an empty collection. Stored groups are
        /// added directly, with no uniqueness check and no facts raised.
        /// </summary>
        [JsonConstructor]
        public SpreadGroups(Guid projectId, IEnumerable<SpreadGroup> items)
        : this(projectId)
        {
            if (items != null)
            {
                _items.AddRange(items);
            }
        }

        public IEnumerable<ISpreadGroup> Items => _items;

        public ISpreadGroup AddGroup()
        {
            // The default name is computed once, before DoAdd, so the same value is both checked
            // for uniqueness and given to the factory. ToUniqueString receives the existing names,
            // a case-insensitive comparison and the " ({0})" pattern.
            var name = "Spread Group".ToUniqueString(_items.Select(i => i.Name), StringComparison.CurrentCultureIgnoreCase, " ({0})");
            return DoAdd(name, () => new SpreadGroup(name));
        }

        public ISpreadGroup AddGroup(string name, string unit, string description)
        {
            return DoAdd(name, () => new SpreadGroup(name, unit, description));
        }
        
        public ISpreadGroup AddGroup(string name, string unit, string description, IEnumerable<Guid> assignedDirectCostScheduleIds)
        {
            return DoAdd(name, () => new SpreadGroup(name, unit, description, assignedDirectCostScheduleIds));
        }

        public ISpreadGroup AddGroup(Guid id, string name, string unit, string description)
        {
            return DoAdd(name, () => new SpreadGroup(id, name, unit, description));
        }

        public ISpreadGroup AddGroup(Guid id, string name, string unit, string description, IEnumerable<Guid> assignedDirectCostScheduleIds)
        {
            return DoAdd(name, () => new SpreadGroup(id, name, unit, description, assignedDirectCostScheduleIds));
        }

        /// <summary>
        /// The factory runs only after the name check passes, so a duplicate name throws before any
        /// group is built or stored. The count fact is raised after the add, so it reports the new
        /// total: for example, 3 groups before the call gives 4.
        /// </summary>
        private ISpreadGroup DoAdd(string name, Func<SpreadGroup> factory)
        {
            EnsureNameIsUnique(name);
            var item = factory();
            _items.Add(item);
            DomainFacts.Raise(new SpreadGroupAdded(Id, item));
            DomainFacts.Raise(new SpreadGroupCountChanged(Id, _items.Count()));
            return item;
        }

        /// <summary>
        /// String == makes this check exact and case-sensitive, so Walls and walls can coexist. A
        /// null name matches an existing group whose Name is also null.
        /// </summary>
        private void EnsureNameIsUnique(string name)
        {
            if (_items.Any(i => i.Name == name))
            {
                throw new ExpertEstimationException("Spread Group name must be unique");
            }
        }

        /// <summary>
        /// Ids that match no group are ignored. ToArray captures the matches before any removal, so
        /// removing from _items does not disturb the query. Both facts are raised even when nothing
        /// matched; for example, a single unknown Id raises SpreadGroupsDeleted with an empty array
        /// and then the unchanged count.
        /// </summary>
        public ISpreadGroup[] DeleteGroups(Guid[] spreadGroupIds)
        {
            var items = _items.Where(i => spreadGroupIds.Contains(i.Id)).ToArray();
            items.ForEach(g => _items.Remove(g));
            DomainFacts.Raise(new SpreadGroupsDeleted(Id, items));
            DomainFacts.Raise(new SpreadGroupCountChanged(Id, _items.Count()));
            return items;
        }

        /// <summary>
        /// projectId is used only for the fact that the group raises. An unknown spreadGroupId
        /// passes the uniqueness check and then changes nothing.
        /// </summary>
        public void SetSpreadGroupName(Guid projectId, Guid spreadGroupId, string name)
        {
            // Checked against all other groups, so renaming a group to its own name reaches
            // SetName's no-change check.
            if (_items.Any(m => m.Id != spreadGroupId && m.Name == name))
            {
                throw new ExpertEstimationException("The spread group name must be unique");
            }

            // SingleOrDefault throws if two groups share the Id. When no group has it, the result
            // is null and the rename is skipped without an error.
            var spreadGroup = _items.SingleOrDefault(m => m.Id == spreadGroupId);
            if (spreadGroup != null)
            {
                spreadGroup.SetName(projectId, name);
            }
        }
    }
}
