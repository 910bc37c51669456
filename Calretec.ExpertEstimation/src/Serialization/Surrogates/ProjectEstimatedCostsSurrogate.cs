using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.IO;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using ProtoBuf;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.Serialization.Surrogates
{
    /// <summary>
    /// Protobuf-net surrogate for ProjectEstimatedCosts. Member numbers 1 to 13 form the wire
    /// contract, so existing numbers must not be reused or renumbered or previously serialized data
    /// will load into the wrong fields.
    /// </summary>
    [ProtoContract]
    public class ProjectEstimatedCostsSurrogate
    {
        /// <summary>
        /// The Total Amount of all Direct Costs related to line items of this Resource.
        /// </summary>
        [ProtoMember(1)]
        public decimal DirectTotal { get; set; }

        /// <summary>
        /// The Total Amount of all Direct Costs related to line items of this Resource Including Escalation columns.
        /// </summary>
        [ProtoMember(2)]
        public decimal DirectTotalIncludingEscalation { get; set; }

        /// <summary>
        /// The Total Amount of all Overhead Costs applied to Direct Costs
        /// </summary>
        [ProtoMember(3)]
        public decimal OverheadTotal { get; set; }

        /// <summary>
        /// The Total Amount of all Overhead Costs applied to Direct Costs Including Escalation columns.
        /// </summary>
        [ProtoMember(4)]
        public decimal OverheadTotalIncludingEscalation { get; set; }

        /// <summary>
        /// The Total Amount of all Risks and Opportunities applied to Direct and Overhead Costs
        /// </summary>
        [ProtoMember(5)]
        public decimal RiskAndOpportunitiesTotal { get; set; }

        /// <summary>
        /// The Total Amount of all Premargin Adjustments affecting the resource type entity.
        /// </summary>
        [ProtoMember(6)]
        public decimal PremarginAdjustmentsTotal { get; set; }

        /// <summary>
        /// A dictionary of Amounts of estimated costs organised by Resource Type
        /// </summary>
        [ProtoMember(7)]
        public Dictionary<ResourceType, ResourceTypeEstimatedCostsSurrogate> ResourceTypeCosts { get; set; }

        /// <summary>
        /// A DTO containing information of how much of the matrix items are used by this row.
        /// </summary>
        [ProtoMember(8)]
        public ResourceUsageSurrogate ResourceUsage { get; set; }

        /// <summary>
        /// A DTO containing information of how much of the Matrix Items are used in the Resource Type Margins affecting this row, organised by resource type.
        /// </summary>
        [ProtoMember(9)]
        public MatrixItemUsageSurrogate MatrixItemUsage { get; set; }

        /// <summary>
        /// The Total Amount of all Anticipated Direct Costs related to line items of this Resource Type.
        /// </summary>
        [ProtoMember(10)]
        public decimal DirectAnticipatedTotal { get; set; }

        /// <summary>
        /// The Total Amount of all Anticipated Overhead Costs applied to Direct Costs related to line items of this Resource Type.
        /// </summary>
        [ProtoMember(11)]
        public decimal OverheadAnticipatedTotal { get; set; }

        /// <summary>
        /// The Total Amount of all Direct Costs related to line items of this Resource.
        /// Including Anticipated Costs and Escalation columns.
        /// </summary>
        [ProtoMember(12)]
        public decimal DirectTotalIncludingAnticipated { get; set; }

        /// <summary>
        /// The Total Amount of all Overhead Costs applied to Direct Costs.
        /// Including Anticipated Costs and Escalation columns.
        /// </summary>
        [ProtoMember(13)]
        public decimal OverheadTotalIncludingAnticipated { get; set; }

        /// <summary>
        /// Parameterless constructor for protobuf-net. It starts with an empty dictionary so a
        /// message with no resource type entries still gives an empty map rather than null.
        /// </summary>
        public ProjectEstimatedCostsSurrogate()
        {
            // The reverse conversion calls ToDictionary on this property, so it must not be null
            // when converting back.
            ResourceTypeCosts = new Dictionary<ResourceType, ResourceTypeEstimatedCostsSurrogate>();
        }

        /// <summary>
        /// Parameter order differs from the member numbering (the anticipated totals sit next to
        /// their escalation counterparts), so callers must pass arguments by position carefully.
        /// </summary>
        public ProjectEstimatedCostsSurrogate(
            decimal directTotal,
            decimal directTotalIncludingEscalation,
            decimal directTotalIncludingAnticipated,
            decimal overheadTotal,
            decimal overheadTotalIncludingEscalation,
            decimal overheadTotalIncludingAnticipated,
            decimal riskAndOpportunitiesTotal,
            decimal premarginAdjustmentsTotal,
            Dictionary<ResourceType, ResourceTypeEstimatedCostsSurrogate> resourceTypeCosts,
            ResourceUsageSurrogate resourceUsage,
            MatrixItemUsageSurrogate matrixItemUsage,
            decimal directAnticipatedTotal,
            decimal overheadAnticipatedTotal)
        {
            DirectTotal = directTotal;
            DirectTotalIncludingEscalation = directTotalIncludingEscalation;
            DirectTotalIncludingAnticipated = directTotalIncludingAnticipated;
            OverheadTotal = overheadTotal;
            OverheadTotalIncludingEscalation = overheadTotalIncludingEscalation;
            OverheadTotalIncludingAnticipated = overheadTotalIncludingAnticipated;
            RiskAndOpportunitiesTotal = riskAndOpportunitiesTotal;
            PremarginAdjustmentsTotal = premarginAdjustmentsTotal;
            // The dictionary is stored as given, not copied.
            ResourceTypeCosts = resourceTypeCosts;
            ResourceUsage = resourceUsage;
            MatrixItemUsage = matrixItemUsage;
            DirectAnticipatedTotal = directAnticipatedTotal;
            OverheadAnticipatedTotal = overheadAnticipatedTotal;
        }


        /// <summary>
        /// Returns null for a null source. Otherwise it copies every total and converts each
        /// resource type entry into its own surrogate, keeping the same keys.
        /// </summary>
        public static implicit operator ProjectEstimatedCostsSurrogate(ProjectEstimatedCosts value)
        {
            // ResourceTypeCosts on the source must not be null, or ToDictionary throws.
            return value == null ? null : new ProjectEstimatedCostsSurrogate(
                value.DirectTotal,
                value.DirectTotalIncludingEscalation,
                value.DirectTotalIncludingAnticipated,
                value.OverheadTotal,
                value.OverheadTotalIncludingEscalation,
                value.OverheadTotalIncludingAnticipated,
                value.RiskAndOpportunitiesTotal,
                value.PremarginAdjustmentsTotal,
                value.ResourceTypeCosts.ToDictionary(i => i.Key, i=>(ResourceTypeEstimatedCostsSurrogate)i.Value),
                value.ResourceUsage,
                value.MatrixItemUsage,
                value.DirectAnticipatedTotal,
                value.OverheadAnticipatedTotal
                );
        }

        /// <summary>
        /// Rebuilds the domain object from the surrogate. A null surrogate gives null, and a null
        /// ResourceTypeCosts on a non-null surrogate throws in ToDictionary.
        /// </summary>
        public static implicit operator ProjectEstimatedCosts(ProjectEstimatedCostsSurrogate value)
        {
            return value == null ? null : new ProjectEstimatedCosts
            {
                ResourceUsage = (Calculations.CalculatedEntities.ResourceUsage)value.ResourceUsage,
                MatrixItemUsage = value.MatrixItemUsage,
                DirectTotal = value.DirectTotal,
                DirectTotalIncludingEscalation = value.DirectTotalIncludingEscalation,
                DirectTotalIncludingAnticipated = value.DirectTotalIncludingAnticipated,
                OverheadTotal = value.OverheadTotal,
                OverheadTotalIncludingEscalation = value.OverheadTotalIncludingEscalation,
                OverheadTotalIncludingAnticipated = value.OverheadTotalIncludingAnticipated,
                PremarginAdjustmentsTotal = value.PremarginAdjustmentsTotal,
                ResourceTypeCosts = value.ResourceTypeCosts.ToDictionary(i => i.Key, i => (ResourceTypeEstimatedCosts)i.Value),
                RiskAndOpportunitiesTotal = value.RiskAndOpportunitiesTotal,
                DirectAnticipatedTotal = value.DirectAnticipatedTotal,
                OverheadAnticipatedTotal = value.OverheadAnticipatedTotal
            };
        }

    }
}
