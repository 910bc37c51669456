/*
 * One subcontractor comparison groups priced items with the bidders competing for them and records
 * which bidder is selected and whether that choice is confirmed. Setters follow a
 * change-and-report pattern: compare, store, raise a domain fact for the project, and return the
 * old value, doing nothing when the value is unchanged. AddSubcontractor, RemoveSubcontractors and
 * SetItems check their input first and throw ExpertEstimationException before touching state, so a
 * rejected call leaves the comparison unchanged.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate
{
    [ProtoContract(Surrogate = typeof(SubcontractorComparisonSurrogate))]
    public class SubcontractorComparison : Entity, ISubcontractorComparison
    {
        /// <summary>
        /// Each comparison item links a cost schedule item to a resource. SetItems keeps every
        /// entry's ResourceId non-empty.
        /// </summary>
        private readonly List<ISubcontractorComparisonItem> _items = new List<ISubcontractorComparisonItem>();
        private readonly List<ISubcontractor> _subcontractors = new List<ISubcontractor>();
        /// <summary>
        /// A HashSet, so duplicate ids passed to the constructor collapse to one entry.
        /// QuotedResourceIds hands out this set itself, so changes made through it apply directly
        /// and raise no fact.
        /// </summary>
        private readonly ISet<Guid> _quotedResourceIds = new HashSet<Guid>();

        public SubcontractorComparison() { }

        [JsonConstructor]
        public SubcontractorComparison(Guid id, string name, string description, IReadOnlyCollection<SubcontractorComparisonItem> items,
                                       IReadOnlyCollection<Subcontractor> subcontractors, Guid selectedSubcontractorId, bool isConfirmed, Guid itemsLockRecordId,
                                       IReadOnlyCollection<Guid> quotedResourceIds)
            : base(id)
        {
            Name = name;
            Description = description;
            SelectedSubcontractorId = selectedSubcontractorId;
            IsConfirmed = isConfirmed;
            ItemsLockRecordId = itemsLockRecordId;
            if (items != null)
                _items.AddRange(items);
            if (subcontractors != null)
                _subcontractors.AddRange(subcontractors);
            if (quotedResourceIds != null)
                _quotedResourceIds.UnionWith(quotedResourceIds);
        }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public Guid ItemsLockRecordId { get; private set; }

        public IReadOnlyCollection<ISubcontractorComparisonItem> Items => _items;

        public IReadOnlyCollection<ISubcontractor> Subcontractors => _subcontractors;

        public Guid SelectedSubcontractorId { get; private set; }

        public bool IsConfirmed { get; private set; }

        public ISet<Guid> QuotedResourceIds => _quotedResourceIds;

        public string SetName(Guid projectId, string name)
        {
            Guard.AgainstNullOrEmpty(name, nameof(name));

            if (Name == name)
                return Name;

            var oldName = Name;

            Name = name;

            DomainFacts.Raise(new SubcontractorComparisonNameChanged(projectId, Id, Name));

            return oldName;
        }

        public string SetDescription(Guid projectId, string description)
        {
            if (Description == description)
                return Description;

            var oldDescription = Description;

            Description = description;

            DomainFacts.Raise(new SubcontractorComparisonDescriptionChanged(projectId, Id, Description));

            return oldDescription;
        }

        /// <summary>
        /// No check is made that the id belongs to one of the Subcontractors.
        /// </summary>
        public Guid SetSelectedSubcontractorId(Guid projectId, Guid subcontractorId)
        {
            if (SelectedSubcontractorId == subcontractorId)
                return SelectedSubcontractorId;

            var oldId = SelectedSubcontractorId;

            SelectedSubcontractorId = subcontractorId;

            DomainFacts.Raise(new SubcontractorComparisonSelectedSubcontractorIdChanged(projectId, Id, SelectedSubcontractorId));

            return oldId;
        }

        public bool SetIsConfirmed(Guid projectId, bool isConfirmed)
        {
            if (IsConfirmed == isConfirmed)
                return IsConfirmed;

            var old = IsConfirmed;

            IsConfirmed = isConfirmed;

            DomainFacts.Raise(new SubcontractorComparisonIsConfirmedChanged(projectId, Id, IsConfirmed));

            return old;
        }

        public void AddSubcontractor(Guid projectId, ISubcontractor subcontractor)
        {
            // Names are compared ignoring case under the current culture. With "Acme" present,
            // "ACME" is rejected.
            if (_subcontractors.Any(s => string.Equals(s.Name, subcontractor.Name, System.StringComparison.CurrentCultureIgnoreCase)))
                throw new ExpertEstimationException("Subcontractor names must be unique");

            _subcontractors.Add(subcontractor);

            DomainFacts.Raise(new SubcontractorAdded(projectId, Id, subcontractor));
        }

        public ISubcontractor[] RemoveSubcontractors(Guid projectId, Guid[] ids)
        {
            // The selected bidder must be deselected before removal. Ids that match no
            // subcontractor are simply ignored.
            if (ids.Contains(SelectedSubcontractorId))
                throw new ExpertEstimationException("Can't delete the selected subcontractor");

            // The matches are materialized before removal, so the list is not changed while it is
            // being enumerated.
            var removed = _subcontractors.Where(c => ids.Contains(c.Id)).ToArray();

            _subcontractors.RemoveRange(removed);

            DomainFacts.Raise(new SubcontractorsRemoved(projectId, Id, removed));

            return removed;
        }

        /// <summary>
        /// Validates every item, then swaps the whole list and returns the previous items.
        /// </summary>
        public ISubcontractorComparisonItem[] SetItems(Guid projectId, IReadOnlyCollection<ISubcontractorComparisonItem> items)
        {
            // If any item has an empty ResourceId, the call throws before Clear, and the current
            // items stay as they were.
            if (items.Any(i => i.ResourceId.IsEmpty()))
                throw new ExpertEstimationException("All subcontractor comparison items must have a resource assigned.");

            var existing = _items.ToArray();

            _items.Clear();
            _items.AddRange(items);

            // The fact carries both the new and the replaced items, so handlers can compare them
            // without asking for the old state.
            DomainFacts.Raise(new SubcontractorComparisonItemsChanged(projectId, Id, items.ToArray(), existing));

            return existing;
        }
    }
}
