/*
 * Maps a subcontractor comparison to and from a protobuf-net contract: its text fields, items,
 * subcontractors, selected subcontractor, confirmation flag, items lock record and quoted resource
 * ids. Items and subcontractors travel through SubcontractorComparisonItemSurrogate and
 * SubcontractorSurrogate, while the Guid list is carried directly. The reverse conversion replaces
 * each null list with an empty one, so a stored comparison missing any list still rebuilds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class SubcontractorComparisonSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public string Name { get; }

        [ProtoMember(3)]
        public string Description { get; }

        [ProtoMember(4)]
        public List<SubcontractorComparisonItemSurrogate> Items { get; }

        [ProtoMember(5)]
        public List<SubcontractorSurrogate> Subcontractors { get; }

        [ProtoMember(6)]
        public Guid SelectedSubcontractorId { get; }

        [ProtoMember(7)]
        public bool IsConfirmed { get; }

        [ProtoMember(8)]
        public Guid ItemsLockRecordId { get; }

        /// <summary>
        /// The ids are plain Guids, so no nested surrogate is needed.
        /// </summary>
        [ProtoMember(9)]
        public List<Guid> QuotedResourceIds { get; }

        /// <summary>
        /// All three lists are pre-created, so none is null on an instance built through this
        /// constructor.
        /// </summary>
        public SubcontractorComparisonSurrogate()
        {
            Items = new List<SubcontractorComparisonItemSurrogate>();
            Subcontractors = new List<SubcontractorSurrogate>();
            QuotedResourceIds = new List<Guid>();
        }

        public SubcontractorComparisonSurrogate(Guid id, string name, string description, List<SubcontractorComparisonItemSurrogate> items,
            List<SubcontractorSurrogate> subcontractors, Guid selectedSubcontractorId, bool isConfirmed, Guid itemsLockRecordId,
            List<Guid> quotedResourceIds)
        {
            Id = id;
            Name = name;
            Description = description;
            Items = items;
            Subcontractors = subcontractors;
            SelectedSubcontractorId = selectedSubcontractorId;
            IsConfirmed = isConfirmed;
            ItemsLockRecordId = itemsLockRecordId;
            QuotedResourceIds = quotedResourceIds;
        }

        public static implicit operator SubcontractorComparisonSurrogate(SubcontractorComparison value)
        {
            // Items and subcontractors are cast to their concrete classes before conversion.
            // QuotedResourceIds.ToList() gives the surrogate its own list, so later changes to the
            // entity's collection do not reach it.
            return value == null ? null : new SubcontractorComparisonSurrogate(
                value.Id,
                value.Name,
                value.Description,
                value.Items.Select(i => (SubcontractorComparisonItemSurrogate)(SubcontractorComparisonItem)i).ToList(),
                value.Subcontractors.Select(i => (SubcontractorSurrogate)(Subcontractor)i).ToList(),
                value.SelectedSubcontractorId,
                value.IsConfirmed,
                value.ItemsLockRecordId,
                value.QuotedResourceIds.ToList());
        }

        public static implicit operator SubcontractorComparison(SubcontractorComparisonSurrogate value)
        {
            // Select without explicit type arguments produces a List<SubcontractorComparisonItem>
            // and a List<Subcontractor>. QuotedResourceIds is passed as the surrogate's own list
            // reference, or as a fresh empty list when it is null; no copy is made here.
            return value == null ? null : new SubcontractorComparison(
                value.Id,
                value.Name,
                value.Description,
                (value.Items ?? new List<SubcontractorComparisonItemSurrogate>()).Select(i => (SubcontractorComparisonItem)i).ToList(),
                (value.Subcontractors ?? new List<SubcontractorSurrogate>()).Select(i => (Subcontractor)i).ToList(),
                value.SelectedSubcontractorId,
                value.IsConfirmed,
                value.ItemsLockRecordId,
                value.QuotedResourceIds ?? new List<Guid>());
        }
    }
}
