/*
 * Maps a GroupResource to and from a flat protobuf-net contract and back. The implicit operators
 * run in both directions: the outbound one copies each field and turns the cost estimate into its
 * own surrogate, and the inbound one builds a new GroupResource from the stored values. A null
 * input gives null in both directions, so a missing resource stays missing.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Surrogates {
    /// <summary>
    /// The ProtoMember numbers below define the wire layout, so changing or reusing a number makes
    /// previously written data read into the wrong property.
    /// </summary>
    [ProtoContract]
    public class GroupResourceSurrogate {
        /// <summary>
        /// Used when deserializing. It starts UserColumnValues as an empty dictionary, so a message
        /// that carries no field 15 still gives a usable, non-null collection.
        /// </summary>
        public GroupResourceSurrogate() {
            this.UserColumnValues = new Dictionary<Guid, string>();
        }

        /// <summary>
        /// The arguments are stored as given, with no validation or copying. The userColumnValues
        /// reference is kept as is, so the surrogate and its caller share one dictionary instance.
        /// </summary>
        public GroupResourceSurrogate(Guid id, string name, string code, ResourceType resourceType, Guid folderId, string description, string unit, ResourceState state, decimal baseQuantity, CostEstimateSurrogate costEstimate, string automaticFormula, DurationPeriodLength durationType, decimal? duration, ProjectSourceSurrogate projectSource, Dictionary<Guid, string> userColumnValues) {
            this.Id = id;
            this.Name = name;
            this.Code = code;
            this.ResourceType = resourceType;
            this.FolderId = folderId;
            this.Description = description;
            this.Unit = unit;
            this.State = state;
            this.BaseQuantity = baseQuantity;
            this.CostEstimate = costEstimate;
            this.AutomaticFormula = automaticFormula;
            this.DurationType = durationType;
            this.Duration = duration;
            this.ProjectSource = projectSource;
            this.UserColumnValues = userColumnValues;
        }

        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public string Name { get; }

        [ProtoMember(3)]
        public string Code { get; }

        [ProtoMember(4)]
        public ResourceType ResourceType { get; }

        [ProtoMember(5)]
        public Guid FolderId { get; }

        [ProtoMember(6)]
        public string Description { get; }

        [ProtoMember(7)]
        public string Unit { get; }

        [ProtoMember(8)]
        public ResourceState State { get; }

        [ProtoMember(9)]
        public decimal BaseQuantity { get; }

        [ProtoMember(10)]
        public CostEstimateSurrogate CostEstimate { get; }

        [ProtoMember(11)]
        public string AutomaticFormula { get; }

        [ProtoMember(12)]
        public DurationPeriodLength DurationType { get; }

        [ProtoMember(13)]
        public decimal? Duration { get; }
        
        [ProtoMember(14)]
        public ProjectSourceSurrogate ProjectSource { get; }

        /// <summary>
        /// Keyed by Guid, with string cell values. This can be null when built through the full
        /// constructor from a resource whose dictionary is null; the inbound operator covers that
        /// case.
        /// </summary>
        [ProtoMember(15)]
        public Dictionary<Guid, string> UserColumnValues { get; }
        
        /// <summary>
        /// The cost estimate is first cast to CostEstimate and then to CostEstimateSurrogate. This
        /// is needed because C# applies at most one user-defined conversion per cast. ProjectSource
        /// and UserColumnValues are passed straight through.
        /// </summary>
        public static implicit operator GroupResourceSurrogate(GroupResource value) {
            return value == null
                ? (GroupResourceSurrogate) null
                : new GroupResourceSurrogate(
                    value.Id,
                    value.Name,
                    value.Code,
                    value.ResourceType,
                    value.FolderId,
                    value.Description,
                    value.Unit,
                    value.State,
                    value.BaseQuantity,
                    (CostEstimateSurrogate) (CostEstimate) value.CostEstimate,
                    value.AutomaticFormula,
                    value.DurationType,
                    value.Duration,
                    value.ProjectSource,
                    value.UserColumnValues);
        }

        /// <summary>
        /// A null UserColumnValues, for example from a surrogate built with a null dictionary, is
        /// replaced by an empty dictionary. GroupResource therefore never receives null for its
        /// user columns from this path. The CostEstimate cast calls the surrogate's own conversion
        /// back to the domain type.
        /// </summary>
        public static implicit operator GroupResource(GroupResourceSurrogate value) {
            return value == null
                ? (GroupResource) null
                : new GroupResource(
                    value.Id,
                    value.Name,
                    value.Code,
                    value.ResourceType,
                    value.FolderId,
                    value.Description,
                    value.Unit,
                    value.State,
                    value.BaseQuantity,
                    (CostEstimate) value.CostEstimate,
                    value.AutomaticFormula,
                    value.DurationType,
                    value.Duration,
                    value.ProjectSource,
                    value.UserColumnValues ?? new Dictionary<Guid, string>());
        }
    }
}
