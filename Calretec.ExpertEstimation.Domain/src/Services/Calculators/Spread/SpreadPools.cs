/*
 * Holds the spread pools for an estimate and derives from their totals the uplift factors used to
 * spread overhead, hidden item, margin, risk and opportunity, and premargin and postmargin
 * adjustment values over direct cost. Every factor has the form (base + pool total) / base. The
 * base is direct cost with that pool's exclusion removed; some variants also remove direct cost
 * tied to specific allocations, and others add the overhead and hidden item specific allocation
 * totals back in. Whole-estimate factors read each pool's Total, while the per-resource-type
 * methods read the same quantities from ResourceTypeTotals, treating a type missing from a direct,
 * exclusion or allocation map as zero. Nothing is cached, so each read reflects the pools' totals
 * at the moment of the call.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    /// <summary>
    /// Composes nine pool instances and exposes them alongside the factor calculations. Every
    /// factor depends on the Direct pool, with its with-sell-rate, without-sell-rate and exclusion
    /// sub-pools, plus one value pool.
    /// </summary>
    public class SpreadPools : ISpreadPools
    {
        /// <summary>
        /// Creates every pool up front, so no pool property is null after construction. Only this
        /// constructor assigns them, and the private setters stop callers from swapping a pool out
        /// later.
        /// </summary>
        public SpreadPools()
        {
            Direct = new DirectCostSpreadPool();
            // Overhead and hidden item use the type with specific allocations, which exposes both
            // a general Pool and a SpecificAllocationPool; the factor methods below read the two
            // separately.
            Overhead = new SpreadPoolWithSpecificAllocations("Overhead");
            HiddenItem = new SpreadPoolWithSpecificAllocations("Hidden Item");
            Margin = new SpreadPool("Margin");
            PostmarginAdjustment = new SpreadPool("Postmargin");
            RiskAndOpportunity = new SpreadPool("Risk And Opportunity");
            PremarginAdjustment = new SpreadPool("Premargin");
            // These two pools are subtracted from the direct base by the factors that exclude
            // specific allocation value, both in total and per resource type, so that cost is left
            // out of the normal spread base.
            DirectTotalFromSpecificOverheadAllocation = new SpreadPool("Direct Total Receiving Specific Overhead Allocations");
            DirectTotalFromSpecificHiddenAllocation = new SpreadPool("Direct Total Receiving Specific Hidden Item Allocations");
        }

        public IDirectCostSpreadPool Direct { get; private set; }
        public ISpreadPoolWithSpecificAllocations Overhead { get; private set; }
        public ISpreadPoolWithSpecificAllocations HiddenItem { get; private set; }
        public ISpreadPool Margin { get; private set; }
        public ISpreadPool PostmarginAdjustment { get; private set; }
        public ISpreadPool DirectTotalFromSpecificOverheadAllocation { get; private set; }
        public ISpreadPool DirectTotalFromSpecificHiddenAllocation { get; private set; }
        public ISpreadPool RiskAndOpportunity { get; private set; }
        public ISpreadPool PremarginAdjustment { get; private set; }

        /// <summary>
        /// Sum of the six pools whose value is spread onto direct cost. Direct and the two
        /// direct-allocation pools are not counted, and only the general Pool of overhead and
        /// hidden item is included, never their SpecificAllocationPool.
        /// </summary>
        public decimal TotalValueToAllocate
        {
            get { return Overhead.Pool.Total + Margin.Total + RiskAndOpportunity.Total + PremarginAdjustment.Total + PostmarginAdjustment.Total + HiddenItem.Pool.Total; }
        }
        /// <summary>
        /// Per-type counterpart of TotalValueToAllocate over the same six pools, merged by the
        /// CombineResourceTypeTotalCollections helper; the array lists the pools in a different
        /// order from the scalar sum but names the same ones.
        /// </summary>
        public System.Collections.Generic.IReadOnlyDictionary<ResourceType, decimal> TotalValueToAllocatePerResourceType
        {
            get
            {
                return
                    ProjectSpreadResultExtensions.CombineResourceTypeTotalCollections(new System.Collections.Generic.IReadOnlyDictionary<ResourceType, decimal>[]
                    {
                        HiddenItem.Pool.ResourceTypeTotals,
                        Overhead.Pool.ResourceTypeTotals,
                        RiskAndOpportunity.ResourceTypeTotals,
                        PremarginAdjustment.ResourceTypeTotals,
                        Margin.ResourceTypeTotals,
                        PostmarginAdjustment.ResourceTypeTotals
                    });
            }
        }

        /// <summary>
        /// The base removes both the direct cost tied to specific overhead allocations and the cost
        /// excluded from the overhead spread. Example: Direct 1000, specific-allocation direct cost
        /// 150, excluded 100 and an overhead pool of 200 give a base of 750 and a factor of 950 /
        /// 750 ≈ 1.2667.
        /// </summary>
        public decimal OverheadFactorWhenAllocationsDoNotReceiveNormalSpreadExcludingSpecificAllocationValue
        {
            get
            {
                var directTotalExcludingOverheadAllocationsFromDirect = Direct.Total - DirectTotalFromSpecificOverheadAllocation.Total - Direct.DirectTotalExcludedFromOverheadSpread.Total;
                // Returns zero instead of dividing. A zero result is therefore distinct from the
                // neutral factor of 1 that an empty overhead pool gives with a non-zero base.
                if (directTotalExcludingOverheadAllocationsFromDirect.IsApproxZero()) return decimal.Zero;
                return
                    (directTotalExcludingOverheadAllocationsFromDirect +
                    Overhead.Pool.Total) / directTotalExcludingOverheadAllocationsFromDirect;
            }
        }

        /// <summary>
        /// Same as the excluding variant except that the hidden item specific allocation total is
        /// added to the base; the overhead specific allocation total is not. Example: the values
        /// above plus hidden item allocations of 50 give a base of 800 and a factor of 1000 / 800 =
        /// 1.25.
        /// </summary>
        public decimal OverheadFactorWhenAllocationsDoNotReceiveNormalSpreadIncludingSpecificAllocationValue
        {
            get
            {
                var directTotalExclusion = Direct.Total - Direct.DirectTotalExcludedFromOverheadSpread.Total - DirectTotalFromSpecificOverheadAllocation.Total + HiddenItem.SpecificAllocationPool.Total; //allocations are handled differently in the download Excel and must be manually minused but added
                if (directTotalExclusion.IsApproxZero()) return decimal.Zero;
                return
                    (directTotalExclusion +
                    Overhead.Pool.Total) / directTotalExclusion;
            }
        }

        /// <summary>
        /// Delegates to the shared helper. Unlike the two variants above, its base keeps the
        /// specific-allocation direct cost, removes only the overhead exclusion, and adds both the
        /// overhead and hidden item specific allocation totals.
        /// </summary>
        public decimal OverheadFactorWhenAllocationsReceiveNormalSpreadIncludingSpecificAllocationValue
        {
            get
            {
                return CalculateTotalFactorIncludingSpecificAllocationsForPool(Overhead.Pool, Direct.DirectTotalExcludedFromOverheadSpread);
            }
        }

        /// <summary>
        /// The base keeps the specific-allocation direct cost and removes only the overhead
        /// exclusion. Example: Direct 1000, excluded 100 and overhead 200 give 1100 / 900 ≈ 1.2222.
        /// </summary>
        public decimal OverheadFactorWhenAllocationsReceiveNormalSpreadExcludingSpecificAllocationValue
        {
            get
            {
                var directTotalExclusion = Direct.Total - Direct.DirectTotalExcludedFromOverheadSpread.Total;
                if (directTotalExclusion.IsApproxZero()) return decimal.Zero;
                return
                    (directTotalExclusion +
                    Overhead.Pool.Total) / directTotalExclusion;
            }
        }

        /// <summary>
        /// Per-type analogue of the allocation-excluding overhead factor. The type's direct cost is
        /// its with-sell-rate total plus its without-sell-rate total, less the type's
        /// specific-allocation direct cost and its overhead exclusion.
        /// </summary>
        public decimal OverheadResourceTypeFactor(ResourceType type)
        {
            // Each lookup falls back to zero when the type has no entry, so a type missing from
            // one map still uses the values it has in the others.
            var total = Direct.ResourcesWithSellRates.ResourceTypeTotals.ContainsKey(type)
                         ? Direct.ResourcesWithSellRates.ResourceTypeTotals[type]
                         : decimal.Zero;
            var withoutSell = Direct.ResourcesWithoutSellRates.ResourceTypeTotals.ContainsKey(type)
                                  ? Direct.ResourcesWithoutSellRates.ResourceTypeTotals[type]
                                  : decimal.Zero;
            var overheadAllocations = DirectTotalFromSpecificOverheadAllocation.ResourceTypeTotals.ContainsKey(type)
                                          ? DirectTotalFromSpecificOverheadAllocation.ResourceTypeTotals[type]
                                          : decimal.Zero;

            var bufferExclusion = Direct.DirectTotalExcludedFromOverheadSpread.ResourceTypeTotals.ContainsKey(type)
                                          ? Direct.DirectTotalExcludedFromOverheadSpread.ResourceTypeTotals[type]
                                          : decimal.Zero;

            // Example: with-sell 300, without-sell 200, allocation-tied cost 50 and exclusion 50
            // give a base of 400; an overhead type total of 80 then gives 480 / 400 = 1.2.
            var directTotalExclusion = total + withoutSell - overheadAllocations-bufferExclusion;
            if (directTotalExclusion.IsApproxZero()) return decimal.Zero;
            return (directTotalExclusion + Overhead.Pool.ResourceTypeTotals[type]) / directTotalExclusion;
        }

        /// <summary>
        /// Uses the shared per-type helper, which adds both specific allocation pools' totals for
        /// the type to the base instead of subtracting the specific-allocation direct cost.
        /// </summary>
        public decimal OverheadResourceTypeFactorIncludingSpecificAllocationValue(ResourceType type)
        {
            return CalculateResourceTypeFactorIncludingAllocationsForPool(type, Overhead.Pool, Direct.DirectTotalExcludedFromOverheadSpread); 
        }

        /// <summary>
        /// Like OverheadResourceTypeFactor, but the type's specific-allocation direct cost stays in
        /// the base; only the overhead exclusion is removed.
        /// </summary>
        public decimal OverheadResourceTypeFactorWhenAllocationsReceiveNormalSpread(ResourceType type)
        {
            var total = Direct.ResourcesWithSellRates.ResourceTypeTotals.ContainsKey(type)
                         ? Direct.ResourcesWithSellRates.ResourceTypeTotals[type]
                         : decimal.Zero;
            var withoutSell = Direct.ResourcesWithoutSellRates.ResourceTypeTotals.ContainsKey(type)
                                  ? Direct.ResourcesWithoutSellRates.ResourceTypeTotals[type]
                                  : decimal.Zero;
            var bufferExclusion = Direct.DirectTotalExcludedFromOverheadSpread.ResourceTypeTotals.ContainsKey(type)
                                          ? Direct.DirectTotalExcludedFromOverheadSpread.ResourceTypeTotals[type]
                                          : decimal.Zero;
            var directTotalExclusion = total + withoutSell - bufferExclusion;
            if (directTotalExclusion.IsApproxZero()) return decimal.Zero;
            return (directTotalExclusion + Overhead.Pool.ResourceTypeTotals[type]) / directTotalExclusion;
        }

        /// <summary>
        /// The nomination base is the whole direct total, with no exclusions or allocations.
        /// Example: Direct 1000 and overhead 200 give 1.2 whatever the exclusion pools hold.
        /// </summary>
        public decimal OverheadNominationFactor
        {
            get
            {
                return Direct.Total.IsApproxZero() ? decimal.Zero : (Direct.Total + Overhead.Pool.Total)/Direct.Total;
            }
        }

        /// <summary>
        /// Computes the same value as OverheadNominationFactor from the same formula, so changing
        /// one without the other makes the pair diverge.
        /// </summary>
        public decimal OverheadNominationFactorWhenAllocationsReceiveNormalSpread
        {
            get
            {
                return Direct.Total.IsApproxZero() ? decimal.Zero : (Direct.Total + Overhead.Pool.Total)/Direct.Total;
            }
        }

        /// <summary>
        /// No exclusion is removed from the per-type overhead nomination base, as in
        /// HiddenItemResourceTypeNominationFactor.
        /// </summary>
        public decimal OverheadResourceTypeNominationFactor(ResourceType type)
        {
            // Sums the type's with-sell-rate and without-sell-rate totals, each defaulting to zero
            // when absent; nothing is subtracted.
            var total = Direct.ResourcesWithSellRates.ResourceTypeTotals.ContainsKey(type)
                         ? Direct.ResourcesWithSellRates.ResourceTypeTotals[type]
                         : decimal.Zero;
            var withoutSell = Direct.ResourcesWithoutSellRates.ResourceTypeTotals.ContainsKey(type)
                                  ? Direct.ResourcesWithoutSellRates.ResourceTypeTotals[type]
                                  : decimal.Zero;
            var directTotalExclusion = total + withoutSell;
            if (directTotalExclusion.IsApproxZero()) return decimal.Zero;
            return (directTotalExclusion + Overhead.Pool.ResourceTypeTotals[type]) / directTotalExclusion;
        }

        /// <summary>
        /// Same formula as OverheadResourceTypeNominationFactor, so it returns the same result for
        /// any type.
        /// </summary>
        public decimal OverheadResourceTypeNominationFactorWhenAllocationsReceiveNormalSpread(ResourceType type)
        {
            var total = Direct.ResourcesWithSellRates.ResourceTypeTotals.ContainsKey(type)
                         ? Direct.ResourcesWithSellRates.ResourceTypeTotals[type]
                         : decimal.Zero;
            var withoutSell = Direct.ResourcesWithoutSellRates.ResourceTypeTotals.ContainsKey(type)
                                  ? Direct.ResourcesWithoutSellRates.ResourceTypeTotals[type]
                                  : decimal.Zero;
            var directTotalExclusion = total + withoutSell;
            if (directTotalExclusion.IsApproxZero()) return decimal.Zero;
            return (directTotalExclusion + Overhead.Pool.ResourceTypeTotals[type]) / directTotalExclusion;
        }

        /// <summary>
        /// Hidden item mirror of the allocation-excluding overhead factor. The base is reduced by
        /// the direct cost tied to hidden item specific allocations and by the hidden item
        /// exclusion.
        /// </summary>
        public decimal HiddenItemFactorWhenAllocationsDoNotReceiveNormalSpreadExcludingSpecificAllocationValue
        {
            get
            {
                var directTotalExcludingHiddenAllocationsFromDirect = Direct.Total - DirectTotalFromSpecificHiddenAllocation.Total - Direct.DirectTotalExcludedFromHiddenItemSpread.Total;
                if (directTotalExcludingHiddenAllocationsFromDirect.IsApproxZero()) return decimal.Zero;
                return
                    (directTotalExcludingHiddenAllocationsFromDirect +
                    HiddenItem.Pool.Total) / directTotalExcludingHiddenAllocationsFromDirect;
            }
        }

        /// <summary>
        /// Mirrors the overhead variant with the roles swapped: this base adds the overhead
        /// specific allocation total, whereas the overhead variant adds the hidden item one.
        /// </summary>
        public decimal HiddenItemFactorWhenAllocationsDoNotReceiveNormalSpreadIncludingSpecificAllocationValue
        {
            get
            {
                var directTotalExclusion = Direct.Total - Direct.DirectTotalExcludedFromHiddenItemSpread.Total - DirectTotalFromSpecificHiddenAllocation.Total + Overhead.SpecificAllocationPool.Total;//allocations are handled differently in the download Excel and must be manually minused but added
                if (directTotalExclusion.IsApproxZero()) return decimal.Zero;
                return
                    (directTotalExclusion +
                    HiddenItem.Pool.Total) / directTotalExclusion;
            }
        }

        /// <summary>
        /// Shared helper with the hidden item pool and exclusion. The base adds both specific
        /// allocation totals and does not subtract the hidden-item allocation direct cost.
        /// </summary>
        public decimal HiddenItemFactorWhenAllocationsReceiveNormalSpreadIncludingSpecificAllocationValue
        {
            get
            {
                return CalculateTotalFactorIncludingSpecificAllocationsForPool(HiddenItem.Pool, Direct.DirectTotalExcludedFromHiddenItemSpread);
            }
        }

        /// <summary>
        /// Only the hidden item exclusion leaves the base, and the specific-allocation direct cost
        /// stays in. Example: Direct 1000, exclusion 200 and hidden item 80 give 880 / 800 = 1.1.
        /// </summary>
        public decimal HiddenItemFactorWhenAllocationsReceiveNormalSpreadExcludingSpecificAllocationValue
        {
            get
            {
                var directTotalExclusion = Direct.Total - Direct.DirectTotalExcludedFromHiddenItemSpread.Total;
                if (directTotalExclusion.IsApproxZero()) return decimal.Zero;
                return
                    (directTotalExclusion +
                    HiddenItem.Pool.Total) / directTotalExclusion;
            }
        }

        /// <summary>
        /// Per-type hidden item factor. It subtracts the type's hidden-item specific-allocation
        /// direct cost and its hidden item exclusion from the type's combined with-sell-rate and
        /// without-sell-rate cost.
        /// </summary>
        public decimal HiddenItemResourceTypeFactor(ResourceType type)
        {
            var total = Direct.ResourcesWithSellRates.ResourceTypeTotals.ContainsKey(type)
                         ? Direct.ResourcesWithSellRates.ResourceTypeTotals[type]
                         : decimal.Zero;
            var withoutSell = Direct.ResourcesWithoutSellRates.ResourceTypeTotals.ContainsKey(type)
                                  ? Direct.ResourcesWithoutSellRates.ResourceTypeTotals[type]
                                  : decimal.Zero;
            var hiddenAllocations = DirectTotalFromSpecificHiddenAllocation.ResourceTypeTotals.ContainsKey(type)
                                          ? DirectTotalFromSpecificHiddenAllocation.ResourceTypeTotals[type]
                                          : decimal.Zero;

            var bufferExclusion = Direct.DirectTotalExcludedFromHiddenItemSpread.ResourceTypeTotals.ContainsKey(type)
                                          ? Direct.DirectTotalExcludedFromHiddenItemSpread.ResourceTypeTotals[type]
                                          : decimal.Zero;

            var directTotalExclusion = total + withoutSell - hiddenAllocations-bufferExclusion;
            if (directTotalExclusion.IsApproxZero()) return decimal.Zero;
            return (directTotalExclusion + HiddenItem.Pool.ResourceTypeTotals[type]) / directTotalExclusion;
        }

        /// <summary>
        /// The per-type helper adds both allocation pools' totals for the type, so this base can
        /// exceed the type's direct cost.
        /// </summary>
        public decimal HiddenItemResourceTypeFactorIncludingSpecificAllocationValue(ResourceType type)
        {
            return CalculateResourceTypeFactorIncludingAllocationsForPool(type, HiddenItem.Pool, Direct.DirectTotalExcludedFromHiddenItemSpread);
        }

        /// <summary>
        /// Keeps the type's specific-allocation direct cost in the base and removes only the hidden
        /// item exclusion for the type.
        /// </summary>
        public decimal HiddenItemResourceTypeFactorWhenAllocationsReceiveNormalSpread(ResourceType type)
        {
            var total = Direct.ResourcesWithSellRates.ResourceTypeTotals.ContainsKey(type)
                         ? Direct.ResourcesWithSellRates.ResourceTypeTotals[type]
                         : decimal.Zero;
            var withoutSell = Direct.ResourcesWithoutSellRates.ResourceTypeTotals.ContainsKey(type)
                                  ? Direct.ResourcesWithoutSellRates.ResourceTypeTotals[type]
                                  : decimal.Zero;
            var bufferExclusion = Direct.DirectTotalExcludedFromHiddenItemSpread.ResourceTypeTotals.ContainsKey(type)
                                          ? Direct.DirectTotalExcludedFromHiddenItemSpread.ResourceTypeTotals[type]
                                          : decimal.Zero;
            var directTotalExclusion = total + withoutSell - bufferExclusion;
            if (directTotalExclusion.IsApproxZero()) return decimal.Zero;
            return (directTotalExclusion + HiddenItem.Pool.ResourceTypeTotals[type]) / directTotalExclusion;
        }

        /// <summary>
        /// Uses the full direct total as the base, matching the overhead nomination factor.
        /// </summary>
        public decimal HiddenItemNominationFactor
        {
            get
            {
                return Direct.Total.IsApproxZero() ? decimal.Zero : (Direct.Total + HiddenItem.Pool.Total) / Direct.Total;
            }
        }

        /// <summary>
        /// Returns the same value as HiddenItemNominationFactor.
        /// </summary>
        public decimal HiddenItemNominationFactorWhenAllocationsReceiveNormalSpread
        {
            get { return Direct.Total.IsApproxZero() ? decimal.Zero : (Direct.Total + HiddenItem.Pool.Total) / Direct.Total; }
        }

        public decimal HiddenItemResourceTypeNominationFactor(ResourceType type)
        {
            var total = Direct.ResourcesWithSellRates.ResourceTypeTotals.ContainsKey(type)
                         ? Direct.ResourcesWithSellRates.ResourceTypeTotals[type]
                         : decimal.Zero;
            var withoutSell = Direct.ResourcesWithoutSellRates.ResourceTypeTotals.ContainsKey(type)
                                  ? Direct.ResourcesWithoutSellRates.ResourceTypeTotals[type]
                                  : decimal.Zero;
            // Per-type nomination keeps the full per-type direct cost, as HiddenItemNominationFactor
            // keeps the full direct total.
            var directTotalExclusion = total + withoutSell;
            if (directTotalExclusion.IsApproxZero()) return decimal.Zero;
            return (directTotalExclusion + HiddenItem.Pool.ResourceTypeTotals[type]) / directTotalExclusion;
        }

        /// <summary>
        /// Identical formula to HiddenItemResourceTypeNominationFactor, so both give the same
        /// result for any type.
        /// </summary>
        public decimal HiddenItemResourceTypeNominationFactorWhenAllocationsReceiveNormalSpread(ResourceType type)
        {
            var total = Direct.ResourcesWithSellRates.ResourceTypeTotals.ContainsKey(type)
                         ? Direct.ResourcesWithSellRates.ResourceTypeTotals[type]
                         : decimal.Zero;
            var withoutSell = Direct.ResourcesWithoutSellRates.ResourceTypeTotals.ContainsKey(type)
                                  ? Direct.ResourcesWithoutSellRates.ResourceTypeTotals[type]
                                  : decimal.Zero;
            var directTotalExclusion = total + withoutSell;
            if (directTotalExclusion.IsApproxZero()) return decimal.Zero;
            return (directTotalExclusion + HiddenItem.Pool.ResourceTypeTotals[type]) / directTotalExclusion;
        }

        /// <summary>
        /// Margin is the only pool whose base uses just the cost of resources without sell rates;
        /// resources with sell rates never enter it. Example: without-sell-rate cost 600, margin
        /// exclusion 100 and margin 50 give 550 / 500 = 1.1.
        /// </summary>
        public decimal MarginFactor
        {
            get
            {
                var directTotalExclusion = Direct.ResourcesWithoutSellRates.Total - Direct.DirectTotalExcludedFromMarginSpread.Total;
                if (directTotalExclusion.IsApproxZero()) return decimal.Zero;
                return
                    (directTotalExclusion +
                    Margin.Total) / directTotalExclusion;
            }
        }

        /// <summary>
        /// Passes true so the helper starts from the without-sell-rate total instead of the full
        /// direct total, in line with MarginFactor; both specific allocation totals are still
        /// added.
        /// </summary>
        public decimal MarginFactorIncludingSpecificAllocationValue
        {
            get
            {
                return CalculateTotalFactorIncludingSpecificAllocationsForPool(Margin, Direct.DirectTotalExcludedFromMarginSpread, true);
            }
        }

        /// <summary>
        /// Per-type margin factor that reads only the type's without-sell-rate total. A type whose
        /// cost all has sell rates has a zero base and therefore a factor of zero.
        /// </summary>
        public decimal MarginResourceTypeFactor(ResourceType type)
        {
            var withoutSell = Direct.ResourcesWithoutSellRates.ResourceTypeTotals.ContainsKey(type)
                                  ? Direct.ResourcesWithoutSellRates.ResourceTypeTotals[type]
                                  : decimal.Zero;
            var marginExclusion = Direct.DirectTotalExcludedFromMarginSpread.ResourceTypeTotals.ContainsKey(type)
                ? Direct.DirectTotalExcludedFromMarginSpread.ResourceTypeTotals[type]
                : decimal.Zero;

            var directTotalExclusion = withoutSell - marginExclusion;
            if (directTotalExclusion.IsApproxZero()) return decimal.Zero;
            return (directTotalExclusion + Margin.ResourceTypeTotals[type]) / directTotalExclusion;
        }

        /// <summary>
        /// The trailing true limits the helper's per-type cost to the without-sell-rate total, as
        /// in MarginResourceTypeFactor.
        /// </summary>
        public decimal MarginResourceTypeFactorIncludingAllocations(ResourceType type)
        {
            return CalculateResourceTypeFactorIncludingAllocationsForPool(type, Margin, Direct.DirectTotalExcludedFromMarginSpread, true);
        }

        /// <summary>
        /// The premargin base is the full direct total less the premargin exclusion; no
        /// specific-allocation direct cost is removed.
        /// </summary>
        public decimal PremarginAdjustmentsFactor
        {
            get
            {
                var directTotalExclusion = Direct.Total - Direct.DirectTotalExcludedFromPreAdjustmentSpread.Total;
                if (directTotalExclusion.IsApproxZero()) return decimal.Zero;
                return
                    (directTotalExclusion +
                    PremarginAdjustment.Total) / directTotalExclusion;
            }
        }
        /// <summary>
        /// Shared helper with the premargin pool and exclusion; both specific allocation totals are
        /// added to the base.
        /// </summary>
        public decimal PremarginAdjustmentsFactorIncludingSpecificAllocationValue
        {
            get
            {
                return CalculateTotalFactorIncludingSpecificAllocationsForPool(PremarginAdjustment, Direct.DirectTotalExcludedFromPreAdjustmentSpread);
            }
        }

        /// <summary>
        /// Per-type premargin factor from the type's combined direct cost less its premargin
        /// exclusion.
        /// </summary>
        public decimal PremarginAdjustmentsResourceTypeFactor(ResourceType type)
        {
            var total = Direct.ResourcesWithSellRates.ResourceTypeTotals.ContainsKey(type)
                            ? Direct.ResourcesWithSellRates.ResourceTypeTotals[type]
                            : decimal.Zero;
            var withoutSell = Direct.ResourcesWithoutSellRates.ResourceTypeTotals.ContainsKey(type)
                                  ? Direct.ResourcesWithoutSellRates.ResourceTypeTotals[type]
                                  : decimal.Zero;
            var bufferExclusion = Direct.DirectTotalExcludedFromPreAdjustmentSpread.ResourceTypeTotals.ContainsKey(type)
                                          ? Direct.DirectTotalExcludedFromPreAdjustmentSpread.ResourceTypeTotals[type]
                                          : decimal.Zero;
            var directTotalExclusion = total + withoutSell - bufferExclusion;
            if (directTotalExclusion.IsApproxZero()) return decimal.Zero;
            return (directTotalExclusion + PremarginAdjustment.ResourceTypeTotals[type]) / directTotalExclusion;
        }

        /// <summary>
        /// Per-type premargin factor whose base adds the type's overhead and hidden item specific
        /// allocations.
        /// </summary>
        public decimal PremarginAdjustmentsResourceTypeFactorIncludingAllocations(ResourceType type)
        {
            return CalculateResourceTypeFactorIncludingAllocationsForPool(type, PremarginAdjustment, Direct.DirectTotalExcludedFromPreAdjustmentSpread);
        }

        /// <summary>
        /// The risk and opportunity base is the full direct total less its own exclusion pool.
        /// </summary>
        public decimal RiskAndOpportunitiesFactor
        {
            get
            {
                var directTotalExclusion = Direct.Total - Direct.DirectTotalExcludedFromRiskAndOpportunitiesSpread.Total;
                if (directTotalExclusion.IsApproxZero()) return decimal.Zero;
                return
                    (directTotalExclusion +
                    RiskAndOpportunity.Total) / directTotalExclusion;
            }
        }
        /// <summary>
        /// Shared helper with the risk and opportunity pool; its base adds both specific allocation
        /// totals.
        /// </summary>
        public decimal RiskAndOpportunitiesFactorIncludingSpecificAllocationValue
        {
            get
            {
                return CalculateTotalFactorIncludingSpecificAllocationsForPool(RiskAndOpportunity, Direct.DirectTotalExcludedFromRiskAndOpportunitiesSpread);
            }
        }

        /// <summary>
        /// Per-type risk and opportunity factor from the type's combined direct cost less its
        /// exclusion.
        /// </summary>
        public decimal RiskAndOpportunitiesResourceTypeFactor(ResourceType type)
        {
            var total = Direct.ResourcesWithSellRates.ResourceTypeTotals.ContainsKey(type)
                         ? Direct.ResourcesWithSellRates.ResourceTypeTotals[type]
                         : decimal.Zero;
            var withoutSell = Direct.ResourcesWithoutSellRates.ResourceTypeTotals.ContainsKey(type)
                                  ? Direct.ResourcesWithoutSellRates.ResourceTypeTotals[type]
                                  : decimal.Zero;
            var bufferExclusion = Direct.DirectTotalExcludedFromRiskAndOpportunitiesSpread.ResourceTypeTotals.ContainsKey(type)
                                          ? Direct.DirectTotalExcludedFromRiskAndOpportunitiesSpread.ResourceTypeTotals[type]
                                          : decimal.Zero;
            var directTotalExclusion = total + withoutSell - bufferExclusion;
            if (directTotalExclusion.IsApproxZero()) return decimal.Zero;
            return (directTotalExclusion + RiskAndOpportunity.ResourceTypeTotals[type]) / directTotalExclusion;
        }

        /// <summary>
        /// Per-type variant that adds both specific allocation pools' totals for the type to the
        /// base.
        /// </summary>
        public decimal RiskAndOpportunitiesResourceTypeFactorIncludingAllocations(ResourceType type)
        {
            return CalculateResourceTypeFactorIncludingAllocationsForPool(type, RiskAndOpportunity, Direct.DirectTotalExcludedFromRiskAndOpportunitiesSpread);
        }

        /// <summary>
        /// The postmargin base is the full direct total less the postmargin exclusion. Example:
        /// Direct 1000, exclusion 0 and postmargin 30 give 1.03.
        /// </summary>
        public decimal PostmarginAdjustmentFactor
        {
            get
            {
                var directTotalExclusion = Direct.Total - Direct.DirectTotalExcludedFromPostAdjustmentSpread.Total;
                if (directTotalExclusion.IsApproxZero()) return decimal.Zero;
                return
                    (directTotalExclusion +
                    PostmarginAdjustment.Total) / directTotalExclusion;
            }
        }

        /// <summary>
        /// Shared helper with the postmargin pool and exclusion; both specific allocation totals
        /// are added to the base.
        /// </summary>
        public decimal PostmarginAdjustmentFactorIncludingSpecificAllocationValue
        {
            get
            {
                return CalculateTotalFactorIncludingSpecificAllocationsForPool(PostmarginAdjustment, Direct.DirectTotalExcludedFromPostAdjustmentSpread);
            }
        }

        /// <summary>
        /// Per-type postmargin factor from the type's combined direct cost less its postmargin
        /// exclusion.
        /// </summary>
        public decimal PostmarginAdjustmentResourceTypeFactor(ResourceType type)
        {
            var total = Direct.ResourcesWithSellRates.ResourceTypeTotals.ContainsKey(type)
                         ? Direct.ResourcesWithSellRates.ResourceTypeTotals[type]
                         : decimal.Zero;
            var withoutSell = Direct.ResourcesWithoutSellRates.ResourceTypeTotals.ContainsKey(type)
                                  ? Direct.ResourcesWithoutSellRates.ResourceTypeTotals[type]
                                  : decimal.Zero;
            var bufferExclusion = Direct.DirectTotalExcludedFromPostAdjustmentSpread.ResourceTypeTotals.ContainsKey(type)
                                          ? Direct.DirectTotalExcludedFromPostAdjustmentSpread.ResourceTypeTotals[type]
                                          : decimal.Zero;
            var directTotalExclusion = total + withoutSell - bufferExclusion;
            if (directTotalExclusion.IsApproxZero()) return decimal.Zero;
            return (directTotalExclusion + PostmarginAdjustment.ResourceTypeTotals[type]) / directTotalExclusion;
        }

        /// <summary>
        /// Per-type variant that adds the type's overhead and hidden item specific allocations to
        /// the base.
        /// </summary>
        public decimal PostmarginAdjustmentResourceTypeFactorIncludingAllocations(ResourceType type)
        {
            return CalculateResourceTypeFactorIncludingAllocationsForPool(type, PostmarginAdjustment, Direct.DirectTotalExcludedFromPostAdjustmentSpread);
        }

        /// <summary>
        /// Shared scalar factor for the variants that include specific allocation value. The base
        /// is the direct total, or only the without-sell-rate total when excludeTotalWithSell is
        /// true, less the given exclusion pool, plus both specific allocation totals. Example:
        /// Direct 1000, exclusion 100, overhead allocations 150, hidden allocations 50 and a pool
        /// of 200 give a base of 1100 and 1300 / 1100 ≈ 1.1818.
        /// </summary>
        private decimal CalculateTotalFactorIncludingSpecificAllocationsForPool(ISpreadPool pool, ISpreadPool directTotalExclusionPool, bool excludeTotalWithSell = false)
        {
            var totalDirectValue = excludeTotalWithSell ? Direct.ResourcesWithoutSellRates.Total : Direct.Total;
            // Adds both allocation totals whichever pool is being spread, so the overhead factor's
            // base includes hidden item allocations and the hidden item factor's base includes
            // overhead allocations.
            var directTotalExclusion = totalDirectValue - directTotalExclusionPool.Total + Overhead.SpecificAllocationPool.Total + HiddenItem.SpecificAllocationPool.Total;
            if (directTotalExclusion.IsApproxZero()) return decimal.Zero;
            return (directTotalExclusion + pool.Total) / directTotalExclusion;
        }
        /// <summary>
        /// Per-type counterpart of the scalar helper, built from the type's entries in the same
        /// maps; each entry defaults to zero when the type is absent.
        /// </summary>
        private decimal CalculateResourceTypeFactorIncludingAllocationsForPool(ResourceType type, ISpreadPool pool, ISpreadPool directTotalExclusionPool, bool excludeTotalWithSell = false)
        {
            var total = Direct.ResourcesWithSellRates.ResourceTypeTotals.ContainsKey(type)
                                      ? Direct.ResourcesWithSellRates.ResourceTypeTotals[type]
                                      : decimal.Zero;
            var withoutSell = Direct.ResourcesWithoutSellRates.ResourceTypeTotals.ContainsKey(type)
                                  ? Direct.ResourcesWithoutSellRates.ResourceTypeTotals[type]
                                  : decimal.Zero;
            // totalWithoutSell holds the with-sell-rate plus without-sell-rate cost by default,
            // and only the without-sell-rate cost when excludeTotalWithSell is set, as the margin
            // caller does.
            var totalWithoutSell = excludeTotalWithSell ? withoutSell : withoutSell + total;
            var hiddenAllocations = HiddenItem.SpecificAllocationPool.ResourceTypeTotals.ContainsKey(type)
                                          ? HiddenItem.SpecificAllocationPool.ResourceTypeTotals[type]
                                          : decimal.Zero;

            var overheadAllocations = Overhead.SpecificAllocationPool.ResourceTypeTotals.ContainsKey(type)
                                          ? Overhead.SpecificAllocationPool.ResourceTypeTotals[type]
                                          : decimal.Zero;

            var poolExclusion = directTotalExclusionPool.ResourceTypeTotals.ContainsKey(type)
                                                      ? directTotalExclusionPool.ResourceTypeTotals[type]
                                                      : decimal.Zero;

            // Example: combined cost 500, exclusion 100, hidden allocations 20 and overhead
            // allocations 30 give a base of 450; a pool type total of 45 then gives 495 / 450 =
            // 1.1.
            var directTotalExclusion = totalWithoutSell - poolExclusion + hiddenAllocations + overheadAllocations; //allocations are handled differently in the download Excel and must be manually minused but added
            if (directTotalExclusion.IsApproxZero()) return decimal.Zero;
            return (directTotalExclusion + pool.ResourceTypeTotals[type]) / directTotalExclusion;
        }
    }
}
