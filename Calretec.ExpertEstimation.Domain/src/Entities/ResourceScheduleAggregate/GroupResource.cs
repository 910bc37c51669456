/*
 * A resource whose makeup is given by a cost estimate, where estimate lines may point at other
 * resources, called child resources here. It also holds a base quantity and a duration with its
 * period type. Each setter compares against the current value and returns early when nothing
 * changes. Otherwise it stores the value, raises ShardChanged through the base RaiseShardChanged,
 * and then raises a fact specific to that change. HasChildResources is derived from the estimate
 * lines and is excluded from JSON. It is recomputed by the JSON constructor and by
 * ResetCostEstimateLines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Validation;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate
{
    /// <summary>
    /// Represents a Resource that is made up of other Resources using a Cost Estimate.
    /// </summary>
    /// <seealso cref="Shard" />
    /// <seealso cref="Calretec.ExpertEstimation.Interfaces.IUpdatableGroupResource" />
    /// <seealso cref="Calretec.ExpertEstimation.Interfaces.IUpdatableShard" />
    [ProtoContract(Surrogate = typeof(GroupResourceSurrogate))]
    public class GroupResource : Resource, IUpdatableGroupResource
    {
        /// <summary>
        /// Leaves CostEstimate null, and GetChildResourceIds is the only member here that checks
        /// for that.
        /// </summary>
        public GroupResource()
        {
        }

        /// <summary>
        /// A new group resource starts with base quantity 1, state Unfinished, weekly duration
        /// type, and a fresh cost estimate in the given mode that represents a rate. The base
        /// constructor throws when the name is null or empty.
        /// </summary>
        public GroupResource(string name,
            ResourceType resourceType,
            Guid folderId,
            CostEstimateCalculationMode estimateMode,
            ProjectSource projectSource,
            Dictionary<Guid, string> userColumnValues)
            : base(name, resourceType, folderId, projectSource, userColumnValues)
        {
            BaseQuantity = 1.0M;
            State = ResourceState.Unfinished;
            CostEstimate = new CostEstimate(estimateMode, EstimateRepresents.Rate);
            DurationType = DurationPeriodLength.Week;
        }

        /// <summary>
        /// Runs the constructor above first, then overrides its defaults with the supplied values.
        /// </summary>
        public GroupResource(string name,
            ResourceType resourceType,
            Guid folderId,
            string description,
            string unit,
            decimal baseQuantity,
            CostEstimateCalculationMode estimateMode,
            DurationPeriodLength durationType,
            decimal? duration,
            ProjectSource projectSource,
            Dictionary<Guid, string> userColumnValues,
            ResourceState state = ResourceState.Unfinished
        ) : this(name, resourceType, folderId, estimateMode, projectSource, userColumnValues)
        {
            Description = description;
            Unit = unit;
            // A zero base quantity becomes 1, so 0 gives 1 while 2.5 stays 2.5. This keeps the
            // quantity nonzero, as GetIsEligibleForProrata expects.
            BaseQuantity = baseQuantity.IsZero() ? 1M : baseQuantity;
            State = state;
            DurationType = durationType;
            Duration = duration;
        }

        /// <summary>
        /// Builds the resource through the JSON constructor, then sets Id afterwards so the
        /// supplied id is the one kept.
        /// </summary>
        public GroupResource(Guid id,
            string name,
            string code,
            ResourceType resourceType,
            Guid folderId,
            string description,
            string unit,
            ResourceState state,
            decimal baseQuantity,
            IUpdatableCostEstimate costEstimate,
            string automaticFormula,
            DurationPeriodLength durationType,
            decimal? duration,
            ProjectSource projectSource,
            Dictionary<Guid, string> userColumnValues)
            : this(name, code, resourceType, folderId, description, unit, state, baseQuantity, costEstimate, automaticFormula, durationType, duration, projectSource,
                userColumnValues)
        {
            Id = id;
        }

        /// <summary>
        /// Unlike the other constructors, this one keeps the base quantity exactly as given,
        /// including zero. costEstimate must be non-null because its Lines are read to derive
        /// HasChildResources.
        /// </summary>
        [JsonConstructor]
        public GroupResource(string name,
            string code,
            ResourceType resourceType,
            Guid folderId,
            string description,
            string unit,
            ResourceState state,
            decimal baseQuantity,
            IUpdatableCostEstimate costEstimate,
            string automaticFormula,
            DurationPeriodLength durationType,
            decimal? duration,
            ProjectSource projectSource,
            Dictionary<Guid, string> userColumnValues)
            : base(name, resourceType, folderId, description, unit, state, automaticFormula, projectSource, userColumnValues)
        {
            Code = code;
            BaseQuantity = baseQuantity;
            CostEstimate = costEstimate;
            // True as soon as any line carries a non-empty ResourceId.
            HasChildResources = costEstimate.Lines.Any(l => l.ResourceId.IsNotNullOrEmpty());
            DurationType = durationType;
            Duration = duration;
        }

        /// <summary>
        /// Gets the base quantity.
        /// </summary>
        /// <value>
        /// The base quantity.
        /// </value>
        [Number(true)]
        [JsonProperty("BQ")]
        public decimal BaseQuantity { get; protected set; }

        /// <summary>
        /// Gets the cost estimate.
        /// </summary>
        /// <value>
        /// The cost estimate.
        /// </value>
        [JsonProperty("CE")]
        public IUpdatableCostEstimate CostEstimate { get; protected set; }

        /// <summary>
        /// True if one or more of the child resources lines referenced a resource.
        /// </summary>
        [JsonIgnore]
        public bool HasChildResources { get; set; }

        /// <summary>
        /// True if group resource is elegible for Prorata
        /// </summary>
        public bool GetIsEligibleForProrata()
        {
            // Needs both at least one line eligible for prorata and a nonzero base quantity. For
            // example, eligible lines with BaseQuantity 0 still give false.
            return CostEstimate.Lines.AtLeastOne(l => l.IsEligibleForProrata) && BaseQuantity != 0;
        }

        /// <summary>
        /// Gets the duration type for resources with a specified duration type
        /// </summary>
        [JsonProperty("DT")]
        public DurationPeriodLength DurationType { get; private set; }

        /// <summary>
        /// Gets the duration used for the days and weeks in days and weeks.
        /// </summary>
        [JsonProperty("DR")]
        public decimal? Duration { get; private set; }

        /// <summary>
        /// Sets the base quantity.
        /// </summary>
        /// <param name="baseQuantity">The base quantity.</param>
        public bool SetBaseQuantity(Guid projectId, decimal baseQuantity)
        {
            // Zero is rejected along with an unchanged value. A false return means nothing was
            // stored and no facts were raised.
            if (baseQuantity == BaseQuantity || baseQuantity == 0M)
                return false;

            // The previous quantity is kept so the fact can report both old and new values.
            var oldQuantity = BaseQuantity;
            BaseQuantity = baseQuantity;

            RaiseShardChanged();
            DomainFacts.Raise(new GroupResourceBaseQuantityChanged(projectId, this, oldQuantity));
            return true;
        }

        /// <summary>
        /// Sets the duration type for resources with a specified duration type
        /// </summary>
        public void SetDurationType(Guid projectId, DurationPeriodLength durationType)
        {
            if (DurationType == durationType)
                return;

            DurationType = durationType;
            RaiseShardChanged();
            DomainFacts.Raise(new GroupResourceDurationTypeChanged(projectId, this));
        }

        /// <summary>
        /// Sets the duration.
        /// </summary>
        /// <param name="duration">The duration.</param>
        public void SetDuration(Guid projectId, decimal? duration)
        {
            // Nullable comparison treats two nulls as equal, so clearing an already empty duration
            // raises nothing. Changing between null and a number does count as a change.
            if (Duration == duration)
                return;

            Duration = duration;
            RaiseShardChanged();
            DomainFacts.Raise(new GroupResourceDurationChanged(projectId, this));
        }

        /// <summary>
        /// Sets the state.
        /// </summary>
        /// <param name="state">The state.</param>
        public override bool SetState(Guid projectId, ResourceState state)
        {
            if (State == state)
                return false;

            // Only Unfinished, Finished and Check are accepted. Any other state returns false and
            // leaves State untouched.
            if (state != ResourceState.Unfinished && state != ResourceState.Finished && state != ResourceState.Check)
                return false;

            // The previous state is captured before overwriting so ResourceStateChanged can carry
            // it.
            var oldState = State;
            State = state;

            RaiseShardChanged();
            DomainFacts.Raise(new ResourceStateChanged(projectId, this, oldState));

            return true;
        }

        /// <summary>
        /// Returns a list of the child resources.
        /// </summary>
        public List<Guid> GetChildResourceIds()
        {
            // Returns a new empty list, never null, when there is no estimate or it has no lines.
            if (CostEstimate == null || CostEstimate.Lines.IsNullOrEmpty())
                return new List<Guid>();

            // Gives one id per line that references a resource, in the order of
            // CostEstimate.Lines. Duplicates stay when several lines reference the same resource.
            return CostEstimate.Lines.Where(l => l.ResourceId.IsNotNullOrEmpty())
                .Select(line => line.ResourceId.Value)
                .ToList();

        }

        /// <summary>
        /// Resets the cost estimate lines.
        /// </summary>
        /// <param name="mode">The mode.</param>
        /// <param name="lines">The lines.</param>
        public void ResetCostEstimateLines(Guid projectId, CostEstimateCalculationMode mode, IEnumerable<CostEstimateLineDto> lines)
        {
            // All existing lines are removed before the mode is changed and the new lines are
            // inserted. The estimate is therefore rebuilt from the supplied DTOs rather than
            // merged with old lines.
            CostEstimate.RemoveAllLines(projectId);
            CostEstimate.SetMode(mode);

            // Lines are inserted in ascending LineNumber, so DTOs numbered 3, 1, 2 go in as 1, 2,
            // 3. OrderBy is stable, so equal numbers keep their input order.
            foreach (var line in lines.OrderBy(l => l.LineNumber))
            {
                // Each DTO is copied into a new CostEstimateLine that keeps the DTO's Id and line
                // number.
                var costEstimateLine = new CostEstimateLine(line.Id, line.LineNumber, line.Name, line.Quantity, line.Production, line.Number, line.ResourceId,
                    line.MatrixItemIdentifier, line.Formula, line.IsExcluded, line.Highlight, line.IsBold, line.IsUnderlined, line.IsItalics, line.Tags);
                CostEstimate.InsertLine(projectId, costEstimateLine);
            }

            // Recomputed after the rebuild because the new lines may add or drop resource
            // references.
            HasChildResources = CostEstimate.Lines.Any(l => l.ResourceId.IsNotNullOrEmpty());
            // Both facts are raised once after all lines are inserted, even when the new lines
            // match the old ones.
            RaiseShardChanged();
            DomainFacts.Raise(new GroupResourceCostEstimateUpdated(projectId, this));
        }
    }
}
