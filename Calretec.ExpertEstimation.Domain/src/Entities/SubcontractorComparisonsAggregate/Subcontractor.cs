/*
 * A bidder inside a subcontractor comparison holds its name, notes, price factor, item lines, its
 * own cost estimate and two flags. Every setter takes the project id, changes one value, raises a
 * matching domain fact through DomainFacts and returns the previous value. When the value is
 * unchanged, the setter returns at once and raises no fact. The object is built either by the JSON
 * constructor or, for protobuf, through SubcontractorSurrogate. ResetCostEstimateLines rebuilds
 * the owned cost estimate from line DTOs.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate
{
    [ProtoContract(Surrogate = typeof(SubcontractorSurrogate))]
    public class Subcontractor : Entity, ISubcontractor
    {
        /// <summary>
        /// Backing store for Items and Lines. Callers get it only as a read-only view, so it
        /// changes only through the constructors and SetItems.
        /// </summary>
        private readonly List<ISubcontractorItem> _items = new List<ISubcontractorItem>();

        public Subcontractor()
        { }

        /// <summary>
        /// Creates a new bidder with a fresh id, factor 1, no notes, no items, an empty
        /// CostEstimate, and both flags false.
        /// </summary>
        public Subcontractor(string name, Guid subcontractorComparisonId)
            : this(Guid.NewGuid(), subcontractorComparisonId, name, null, 1M, null, new CostEstimate(), false, false)
        { }

        [JsonConstructor]
        public Subcontractor(Guid id, Guid subcontractorComparisonId, string name, string notes, decimal factor, IReadOnlyCollection<SubcontractorItem> items,
                             IUpdatableCostEstimate costEstimate, bool isAutomaticProportioned, bool isExcluded) : base(id)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            Name = name;
            Notes = notes;
            Factor = factor;
            // A null estimate is replaced with an empty one, so CostEstimate is never null after
            // this constructor.
            CostEstimate = costEstimate ?? new CostEstimate();
            IsAutomaticProportioned = isAutomaticProportioned;
            IsExcluded = isExcluded;
            // Null items leave the list empty rather than throwing.
            if (items != null)
                _items.AddRange(items);
        }

        public Guid SubcontractorComparisonId { get; }

        public string Name { get; private set; }

        /// <summary>
        /// Calvetro, case-sensitive match on this one name; renaming the bidder through SetName
        /// changes whether it counts as the in-house bidder, which SubcontractorComparisons relies
        /// on before a comparison may be deleted.
        /// </summary>
        public bool IsSelfPerformingSubcontractor => Name == "Self Performing Subcontractor";

        public string Notes { get; private set; }

        public decimal Factor { get; private set; }

        public IReadOnlyCollection<ISubcontractorItem> Items => _items;

        public IUpdatableCostEstimate CostEstimate { get; private set; }

        public bool IsAutomaticProportioned { get; private set; }

        public bool IsExcluded { get; private set; }

        public IEnumerable<IHaveRateSourceFields> Lines => Items;

        /// <summary>
        /// Returns the name that was replaced. For example, renaming "A" to "B" returns "A".
        /// Passing "B" again returns "B" and raises no SubcontractorNameChanged.
        /// </summary>
        public string SetName(Guid projectId, string name)
        {
            // Null or empty names are rejected before the equality check, so even an unchanged
            // empty name throws.
            Guard.AgainstNullOrEmpty(name, nameof(name));

            if (Name == name)
                return Name;

            var oldName = Name;

            Name = name;

            DomainFacts.Raise(new SubcontractorNameChanged(projectId, SubcontractorComparisonId, Id, Name));

            return oldName;
        }

        /// <summary>
        /// Unlike SetName, this accepts null or empty notes.
        /// </summary>
        public string SetNotes(Guid projectId, string notes)
        {
            if (Notes == notes)
                return Notes;

            var oldNotes = Notes;

            Notes = notes;

            DomainFacts.Raise(new SubcontractorNotesChanged(projectId, SubcontractorComparisonId, Id, Notes));

            return oldNotes;
        }

        public bool SetAutomaticProportioning(Guid projectId, bool isAutomaticProportioned)
        {
            if (IsAutomaticProportioned == isAutomaticProportioned)
                return IsAutomaticProportioned;

            var old = IsAutomaticProportioned;

            IsAutomaticProportioned = isAutomaticProportioned;

            // This fact and SubcontractorFactorChanged carry the whole subcontractor rather than
            // its ids, so handlers read the value already updated.
            DomainFacts.Raise(new SubcontractorAutomtaticProportioningChanged(projectId, this));

            return old;
        }

        public decimal SetFactor(Guid projectId, decimal factor)
        {
            if (Factor == factor)
                return Factor;

            var old = Factor;

            Factor = factor;

            DomainFacts.Raise(new SubcontractorFactorChanged(projectId, this));

            return old;
        }

        public bool SetIsExcluded(Guid projectId, bool isExcluded)
        {
            if (IsExcluded == isExcluded)
                return IsExcluded;

            var old = IsExcluded;

            IsExcluded = isExcluded;

            DomainFacts.Raise(new SubcontractorIsExcludedChanged(projectId, SubcontractorComparisonId, Id, IsExcluded));

            return old;
        }

        /// <summary>
        /// Replaces all items in one step and returns the previous set. Passing raiseFact as false
        /// swaps the items silently.
        /// </summary>
        public ISubcontractorItem[] SetItems(Guid projectId, IEnumerable<ISubcontractorItem> items, bool raiseFact = true)
        {
            // ToArray copies the items, so the returned snapshot survives the Clear below.
            var existing = _items.ToArray();

            _items.Clear();
            _items.AddRange(items);

            // There is no equality check here, so any call with raiseFact true raises
            // SubcontractorItemsChanged even if the items are the same.
            if (raiseFact == true)
                DomainFacts.Raise(new SubcontractorItemsChanged(projectId, SubcontractorComparisonId, Id));

            return existing;
        }

        /// <summary>
        /// Discards every existing line, switches the calculation mode, then rebuilds the estimate
        /// from the DTOs.
        /// </summary>
        public void ResetCostEstimateLines(Guid projectId, CostEstimateCalculationMode mode, IEnumerable<Dtos.CostEstimates.CostEstimateLineDto> lines)
        {
            CostEstimate.RemoveAllLines(projectId);
            CostEstimate.SetMode(mode);

            // Lines are inserted in ascending LineNumber, whatever order the caller supplies. DTOs
            // numbered 3, 1, 2 are inserted as 1, 2, 3.
            foreach (var line in lines.OrderBy(l => l.LineNumber))
            {
                var costEstimateLine = new CostEstimateLine(line.Id, line.LineNumber,
                    line.Name, line.Quantity, line.Production, line.Number, line.ResourceId, line.MatrixItemIdentifier,
                    line.Formula, line.IsExcluded, line.Highlight, line.IsBold, line.IsUnderlined, line.IsItalics, line.Tags);

                CostEstimate.InsertLine(projectId, costEstimateLine);
            }

            // SubcontractorCostEstimateChanged is raised once after the whole rebuild, not once
            // per inserted line.
            DomainFacts.Raise(new SubcontractorCostEstimateChanged(projectId, SubcontractorComparisonId, Id));
        }
    }
}
