/*
 * Holds the cost totals a calculation stores for a project and works out further totals from them
 * each time they are read, so the stored values are the only state. Each escalation amount is the
 * difference between an including-escalation total and its plain total. The sell-rate totals are
 * sums over the per-resource-type costs. The explicit interface members let callers set the maps
 * through wider interface types, while the class keeps concrete instances.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.CalculatedEntities
{
    /// <summary>
    /// The estimated costs of a project: the direct and overhead totals the calculation sets, the
    /// costs per resource type, and totals derived from them when read.
    /// </summary>
    public class ProjectEstimatedCosts : IProjectEstimatedCosts
    {
        public ProjectEstimatedCosts()
        {
            // Starts with one empty cost entry per type in CommonConstants.NonGroupResourceTypes,
            // so a lookup by one of those types finds an entry before any calculation runs.
            ResourceTypeCosts = CommonConstants.NonGroupResourceTypes
                .ToDictionary(t => t, t => new ResourceTypeEstimatedCosts { ResourceType = t });
            ResourceUsage = new ResourceUsage();
            MatrixItemUsage = new MatrixItemUsage();
        }

        public decimal DirectTotal { get; set; }

        public decimal DirectTotalIncludingEscalation { get; set; }

        public decimal DirectAnticipatedTotal { get; set; }

        public decimal DirectTotalIncludingAnticipated { get; set; }

        public decimal OverheadTotal { get; set; }

        public decimal OverheadTotalIncludingEscalation { get; set; }

        public decimal OverheadTotalIncludingAnticipated { get; set; }

        public decimal OverheadAnticipatedTotal { get; set; }

        public decimal RiskAndOpportunitiesTotal { get; set; }

        public decimal PremarginAdjustmentsTotal { get; set; }

        public Dictionary<ResourceType, ResourceTypeEstimatedCosts> ResourceTypeCosts { get; set; }

        public ResourceUsage ResourceUsage { get; set; }

        IDictionary<ResourceType, ResourceTypeEstimatedCosts> IProjectEstimatedCosts.ResourceTypeCosts
        {
            get => ResourceTypeCosts;
            // A Dictionary is kept as the same instance, so later changes made through the
            // caller's reference show here. Any other map is copied, and null stays null.
            set => ResourceTypeCosts = value as Dictionary<ResourceType, ResourceTypeEstimatedCosts>
                                       ?? (value == null ? null : new Dictionary<ResourceType, ResourceTypeEstimatedCosts>(value));
        }

        IReadOnlyResourceUsage IProjectEstimatedCosts.ResourceUsage
        {
            get => ResourceUsage;
            // A ResourceUsage is kept as it is. Any other usage is passed to a new ResourceUsage
            // as a one-item sequence, and null stays null.
            set => ResourceUsage = value == null ? null : value as ResourceUsage ?? new ResourceUsage(new[] { value });
        }

        public MatrixItemUsage MatrixItemUsage { get; set; }

        public decimal DirectTotalFromResourcesWithSellRates => SumTypes(c => c.DirectTotalWithSellRates);

        public decimal DirectTotalFromResourcesWithoutSellRates => SumTypes(c => c.DirectTotalWithoutSellRates);

        public decimal OverheadTotalFromResourcesWithSellRates => SumTypes(c => c.OverheadTotalWithSellRates);

        public decimal OverheadTotalFromResourcesWithoutSellRates => SumTypes(c => c.OverheadTotalWithoutSellRates);

        /// <summary>
        /// Example: DirectTotal 1000 and DirectTotalIncludingEscalation 1050 give 50. The value is
        /// negative when the including total is the smaller one.
        /// </summary>
        public decimal DirectEscalationTotal => DirectTotalIncludingEscalation - DirectTotal;

        public decimal OverheadEscalationTotal => OverheadTotalIncludingEscalation - OverheadTotal;

        public decimal TotalEscalation => DirectEscalationTotal + OverheadEscalationTotal;

        /// <summary>
        /// Direct and overhead costs.
        /// </summary>
        public decimal Subtotal => DirectTotal + OverheadTotal;

        /// <summary>
        /// The subtotal with the risk and opportunities and the pre-margin adjustments.
        /// </summary>
        public decimal Total => Subtotal + RiskAndOpportunitiesTotal + PremarginAdjustmentsTotal;

        /// <summary>
        /// Adds only the sell-rate parts, with no risk and opportunities and no pre-margin
        /// adjustments. TotalWithoutSell, by contrast, adds both of those.
        /// </summary>
        public decimal TotalWithSell => DirectTotalFromResourcesWithSellRates + OverheadTotalFromResourcesWithSellRates;

        public decimal TotalWithoutSell => DirectTotalFromResourcesWithoutSellRates + OverheadTotalFromResourcesWithoutSellRates
                                           + RiskAndOpportunitiesTotal + PremarginAdjustmentsTotal;

        public decimal TotalIncludingEscalation => DirectTotalIncludingEscalation + OverheadTotalIncludingEscalation
                                                   + RiskAndOpportunitiesTotal + PremarginAdjustmentsTotal;

        public decimal TotalIncludingAnticipated => DirectTotalIncludingAnticipated + OverheadTotalIncludingAnticipated
                                                    + RiskAndOpportunitiesTotal + PremarginAdjustmentsTotal;

        private decimal SumTypes(System.Func<ResourceTypeEstimatedCosts, decimal?> value)
        {
            // A null map gives 0, and null entries and null values each count as 0.
            return ResourceTypeCosts?.Values.Where(c => c != null).Sum(c => value(c) ?? decimal.Zero) ?? decimal.Zero;
        }
    }
}
