/*
 * Converts a subcontractor in a comparison, together with all of its items and its cost estimate,
 * to and from a protobuf-net contract. Each item goes through SubcontractorItemSurrogate's
 * conversion operators, so one call saves or rebuilds the whole subcontractor tree. Null converts
 * to null in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;
using Calretec.ExpertEstimation.Domain.Surrogates;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class SubcontractorSurrogate
    {
        /// <summary>
        /// Items starts as an empty list so that data with no items still gives an empty
        /// collection. protobuf-net writes nothing for an empty list, and the conversion back
        /// enumerates Items without a null check.
        /// </summary>
        public SubcontractorSurrogate()
        {
            Items = new List<SubcontractorItemSurrogate>();
        }

        /// <summary>
        /// The items list is stored as given, not copied, so later changes to the caller's list
        /// show through Items.
        /// </summary>
        public SubcontractorSurrogate(
            Guid id,
            Guid subcontractorComparisonId,
            string name,
            string notes,
            decimal factor,
            List<SubcontractorItemSurrogate> items,
            CostEstimateSurrogate costEstimate,
            bool isAutomaticProportioned,
            bool isExcluded)
        {
            Id = id;
            SubcontractorComparisonId = subcontractorComparisonId;
            Name = name;
            Notes = notes;
            Factor = factor;
            Items = items;
            CostEstimate = costEstimate;
            IsAutomaticProportioned = isAutomaticProportioned;
            IsExcluded = isExcluded;
        }
        [ProtoMember(1)]
        public Guid Id { get; }
        [ProtoMember(2)]
        public Guid SubcontractorComparisonId { get; }
        [ProtoMember(3)]
        public string Name { get; }
        [ProtoMember(4)]
        public string Notes { get; }
        [ProtoMember(5)]
        public decimal Factor { get; }
        [ProtoMember(6)]
        public List<SubcontractorItemSurrogate> Items { get; }
        [ProtoMember(7)]
        public CostEstimateSurrogate CostEstimate { get; }
        [ProtoMember(8)]
        public bool IsAutomaticProportioned { get; }
        [ProtoMember(9)]
        public bool IsExcluded { get; }

        public static implicit operator SubcontractorSurrogate(Subcontractor value)
        {
            if (value == null)
            {
                return null;
            }

            // Each item is cast to the concrete SubcontractorItem before the user-defined
            // conversion to its surrogate runs. A null Items collection would make Select throw
            // ArgumentNullException.
            List<SubcontractorItemSurrogate> items = value.Items.Select(i => (SubcontractorItemSurrogate)(SubcontractorItem)i).ToList();
            return new SubcontractorSurrogate(
                value.Id,
                value.SubcontractorComparisonId,
                value.Name,
                value.Notes,
                value.Factor,
                items,
                (CostEstimateSurrogate)(CostEstimate)value.CostEstimate,
                value.IsAutomaticProportioned,
                value.IsExcluded);
        }

        public static implicit operator Subcontractor(SubcontractorSurrogate value)
        {
            if (value == null)
            {
                return null;
            }

            // The item surrogates are converted back one by one before the Subcontractor is built,
            // so the new aggregate receives its items already in domain form.
            List<SubcontractorItem> items = value.Items.Select(i => (SubcontractorItem)i)
                .ToList();
            return new Subcontractor(
                value.Id,
                value.SubcontractorComparisonId,
                value.Name,
                value.Notes,
                value.Factor,
                items,
                (CostEstimate)value.CostEstimate,
                value.IsAutomaticProportioned,
                value.IsExcluded);
        }
    }
}
