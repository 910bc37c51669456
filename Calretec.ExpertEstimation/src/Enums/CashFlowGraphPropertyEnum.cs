/*
 * Lists the series a cash-flow graph can show, each with a display caption in a
 * System.ComponentModel Description attribute. Cost series come in blocks of six: Labour,
 * Material, Plant, Subcontract, a named Other category, and then a total. Blocks of income, period
 * delta and cumulative series follow, then escalation variants that return to the six-category
 * pattern. No member has an explicit value, so each member's number is its position, from
 * TotalLabour at 0 to CumulativeTotalInclEscalationInclAdvancedDeferredCostIncome at 96. The Other
 * captions hold a {0} composite-format placeholder, so their text reads correctly only after a
 * name is formatted into it.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
    /// <summary>
    /// The 97 members take implicit values 0 to 96, so inserting or reordering a member renumbers
    /// every member after it.
    /// </summary>
    public enum CashFlowGraphPropertyEnum
    {
        /// <summary>
        /// Per-period cost by category, values 0 to 5, with TotalCost closing the block.
        /// </summary>
        [Description("Total Labour")] TotalLabour,
        [Description("Total Material")] TotalMaterial,
        [Description("Total Plant")] TotalPlant,
        [Description("Total Subcontract")] TotalSubcontract,
        /// <summary>
        /// {0} is a composite-format placeholder, and every member ending in Other below carries
        /// one in its caption.
        /// </summary>
        [Description("Total {0}")] TotalOther,
        [Description("Total Cost")] TotalCost,

        /// <summary>
        /// These are running sums of the block above, values 6 to 11, in the same category order.
        /// Adding 6 maps a total to its cumulative form: TotalOther at 4 becomes
        /// CumulativeTotalOther at 10.
        /// </summary>
        [Description("Cumulative Total Labour")] CumulativeTotalLabour,
        [Description("Cumulative Total Material")] CumulativeTotalMaterial,
        [Description("Cumulative Total Plant")] CumulativeTotalPlant,
        [Description("Cumulative Total Subcontract")] CumulativeTotalSubcontract,
        [Description("Cumulative Total {0}")] CumulativeTotalOther,
        [Description("Cumulative Total Cost")] CumulativeTotalCost,

        /// <summary>
        /// Accrued cost, values 12 to 17, in the same category order, with the block's total named
        /// TotalAccruedCost.
        /// </summary>
        [Description("Accrued Labour Cost")] AccruedLabour,
        [Description("Accrued Material Cost")] AccruedMaterial,
        [Description("Accrued Plant Cost")] AccruedPlant,
        [Description("Accrued Subcontract Cost")] AccruedSubcontract,
        [Description("Accrued {0} Cost")] AccruedOther,
        [Description("Total Accrued Cost")] TotalAccruedCost,

        /// <summary>
        /// Incurred cost, values 18 to 23, in the same category order.
        /// </summary>
        [Description("Incurred Labour Cost")] IncurredLabour,
        [Description("Incurred Material Cost")] IncurredMaterial,
        [Description("Incurred Plant Cost")] IncurredPlant,
        [Description("Incurred Subcontract Cost")] IncurredSubcontract,
        [Description("Incurred {0} Cost")] IncurredOther,
        [Description("Total Incurred Cost")] TotalIncurredCost,


        /// <summary>
        /// These are running sums of the incurred block, values 24 to 29. IncurredLabour at 18 plus
        /// 6 gives CumulativeIncurredLabour at 24.
        /// </summary>
        [Description("Cumulative Incurred Labour Cost")] CumulativeIncurredLabour,
        [Description("Cumulative Incurred Material Cost")] CumulativeIncurredMaterial,
        [Description("Cumulative Incurred Plant Cost")] CumulativeIncurredPlant,
        [Description("Cumulative Incurred Subcontract Cost")] CumulativeIncurredSubcontract,
        [Description("Cumulative Incurred {0} Cost")] CumulativeIncurredOther,
        [Description("Cumulative Total Incurred Cost")] CumulativeTotalIncurredCost,

        /// <summary>
        /// From here the six-category pattern stops: advanced/deferred cost and the total including
        /// it take 30 and 31.
        /// </summary>
        [Description("Advanced/Deferred Costs")] AdvancedDeferredCosts,
        [Description("Total Cost including Advanced/Deferred Costs")] TotalCostIncludingAdvancedDeferredCost,

        /// <summary>
        /// Cumulative forms of the two members above take 32 and 33.
        /// </summary>
        [Description("Cumulative Advanced/Deferred Costs")] CumulativeAdvancedDeferredCosts,
        [Description("Cumulative Total Cost including Advanced/Deferred Costs")] CumulativeTotalCostIncludingAdvancedDeferredCost,

        /// <summary>
        /// Income series take 34 to 36 and have no category breakdown.
        /// </summary>
        [Description("Claim Income")] ClaimIncome,
        [Description("Total Income")] TotalIncome,
        [Description("Accured Income")] AccruedIncome,

        /// <summary>
        /// Cumulative claim and total income take 37 and 38.
        /// </summary>
        [Description("Cumulative Claim Income")] CumulativeClaimIncome,
        [Description("Cumulative Total Income")] CumulativeTotalIncome,

        /// <summary>
        /// Advanced/deferred income and its accrued form take 39 and 40, and the claim form on its
        /// own takes 41.
        /// </summary>
        [Description("Advanced/Deferred Income")] AdvancedDeferredIncome,
        [Description("Accrued Advanced/Deferred Income")] AccruedAdvancedDeferredIncome,

        [Description("Advanced/Deferred Claim Income")] ClaimAdvanceDeferredIncome,

        /// <summary>
        /// Cumulative advanced/deferred income and claim income take 42 and 43.
        /// </summary>
        [Description("Cumulative Advanced/Deferred Income")] CumulativeAdvancedDeferredIncome,
        [Description("Cumulative Advanced/Deferred Claim Income")] CumulativeClaimAdvanceDeferredIncome,

        /// <summary>
        /// Accrued totals take 44 and 45. Members 46 to 49 combine claim and total income with
        /// their advanced/deferred parts, first per period and then cumulatively.
        /// </summary>
        [Description("Accrued Total")] AccruedTotal,
        [Description("Accrued Income including Accrued Advanced/Deferred Income")] AccruedIncomeIncludingAccruedAdvancedDeferredIncome,

        [Description("Claim Income including Advanced/Deferred Claim Income")] ClaimIncomeIncludingClaimAdvancedDeferredIncome,

        [Description("Total Income including Advanced/Deferred Income")] TotalIncomeIncludingAdvancedDeferredIncome,

        [Description("Cumulative Claim Income including Claim Advanced/Deferred Income")] CumulativeClaimIncomeIncludingClaimAdvancedDeferredIncome,

        [Description("Cumulative Total Income including Advanced/Deferred Income")] CumulativeTotalIncomeIncludingAdvancedDeferredIncome,

        /// <summary>
        /// Period delta takes 50, and its variant that adds advanced/deferred cost and income takes
        /// 51.
        /// </summary>
        [Description("Period Delta")] PeriodDelta,
        [Description("Period Delta including Advanced/Deferred Cost/Income")] PeriodDeltaIncludingAdvancedDeferredCostIncome,

        /// <summary>
        /// Cumulative and accrued totals, with and without advanced/deferred amounts, take 52 to
        /// 54.
        /// </summary>
        [Description("Cumulative Total")] CumulativeTotal,
        [Description("Cumulative Total including Advanced/Deferred Cost/Income")] CumulativeTotalIncludingAdvancedDeferredCostIncome,
        [Description("Accrued Total including Accrued Advanced/Deferred Income")] AccruedTotalIncludingAccruedAdvancedDeferredIncome,

        /// <summary>
        /// The escalation blocks restart the six-category pattern: escalation alone takes 55 to 60.
        /// </summary>
        [Description("Escalation Labour Cost")] TotalEscalationLabour,
        [Description("Escalation Material Cost")] TotalEscalationMaterial,
        [Description("Escalation Plant Cost")] TotalEscalationPlant,
        [Description("Escalation Subcontract Cost")] TotalEscalationSubcontract,
        [Description("Escalation {0} Cost")] TotalEscalationOther,
        [Description("Escalation Total Cost")] TotalEscalationCost,

        /// <summary>
        /// Cost including escalation takes 61 to 66, so each category keeps its offset in the
        /// block, with Labour first at 61 and the total last at 66.
        /// </summary>
        [Description("Labour Cost (incl. Escalation)")] TotalInclEscalationLabour,
        [Description("Material Cost (incl. Escalation)")] TotalInclEscalationMaterial,
        [Description("Plant Cost (incl. Escalation)")] TotalInclEscalationPlant,
        [Description("Subcontract Cost (incl. Escalation)")] TotalInclEscalationSubcontract,
        [Description("{0} Cost (incl. Escalation)")] TotalInclEscalationOther,
        [Description("Total Cost (incl. Escalation)")] TotalInclEscalationCost,

        /// <summary>
        /// Accrued escalation takes 67 to 72.
        /// </summary>
        [Description("Accured Escalation Labour Cost")]AccruedEscalationLabour,
        [Description("Accured Escalation Material Cost")]AccruedEscalationMaterial,
        [Description("Accured Escalation Plant Cost")]AccruedEscalationPlant,
        [Description("Accured Escalation Subcontract Cost")]AccruedEscalationSubcontract,
        [Description("Accured Escalation {0} Cost")]AccruedEscalationOther,
        [Description("Accured Escalation Total Cost")]AccruedEscalationTotalCost,

        /// <summary>
        /// Accrued cost including escalation takes 73 to 78.
        /// </summary>
        [Description("Accured Labour Cost(incl.Escalation)")] AccruedInclEscalationLabour,
        [Description("Accured Material Cost(incl.Escalation)")] AccruedInclEscalationMaterial,
        [Description("Accured Plant Cost(incl.Escalation)")] AccruedInclEscalationPlant,
        [Description("Accured Subcontract Cost(incl.Escalation)")] AccruedInclEscalationSubcontract,
        [Description("Accured {0} Cost(incl.Escalation)")] AccruedInclEscalationOther,
        [Description("Accured Total Cost(incl.Escalation)")] AccruedInclEscalationTotalCost,

        /// <summary>
        /// Incurred escalation takes 79 to 84.
        /// </summary>
        [Description("Incurred Escalation Labour Cost")]IncurredEscalationLabour,
        [Description("Incurred Escalation Material Cost")]IncurredEscalationMaterial,
        [Description("Incurred Escalation Plant Cost")]IncurredEscalationPlant,
        [Description("Incurred Escalation Subcontract Cost")]IncurredEscalationSubcontract,
        [Description("Incurred Escalation {0} Cost")]IncurredEscalationOther,
        [Description("Incurred Escalation Total Cost")]IncurredEscalationTotalCost,

        /// <summary>
        /// Incurred cost including escalation takes 85 to 90.
        /// </summary>
        [Description("Incurred Labour Cost (Incl. Escalation)")]IncurredInclEscalationLabour,
        [Description("Incurred Material Cost (Incl. Escalation)")]IncurredInclEscalationMaterial,
        [Description("Incurred Plant Cost (Incl. Escalation)")]IncurredInclEscalationPlant,
        [Description("Incurred Subcontract Cost (Incl. Escalation)")]IncurredInclEscalationSubcontract,
        [Description("Incurred {0} Cost (Incl. Escalation)")]IncurredInclEscalationOther,
        [Description("Incurred Total Cost (Incl. Escalation)")]IncurredInclEscalationTotalCost,

        /// <summary>
        /// Totals that combine escalation with advanced/deferred amounts take 91 and 92.
        /// </summary>
        [Description("Total Cost (Incl. Escalation and Advanced/Deferred Cost)")]TotalCostInclEscalationInclAdvancedDeferredCost,
        [Description("Accrual Total (Incl. Escalation and Advanced/Deferred Income Accrual)")]AccruedTotalInclEscalationInclAccruedAdvancedDeferredIncome,

        /// <summary>
        /// Period delta including escalation takes 93, and its form with advanced/deferred amounts
        /// takes 94.
        /// </summary>
        [Description("Period Delta (Incl. Escalation)")] PeriodDeltaInclEscalation,
        [Description("Period Delta (Incl. Escalation and Advanced/Deferred Cost/Income)")] PeriodDeltaInclEscalationInclAdvancedDeferredCostIncome,


        /// <summary>
        /// These last members are 95 and 96, so a member added after them leaves every existing
        /// value unchanged.
        /// </summary>
        [Description("Cumulative Total (Incl. Escalation)")] CumulativeTotalInclEscalation,
        [Description("Cumulative Total (Incl. Escalation and Advanced/Deferred Cost/Income)")] CumulativeTotalInclEscalationInclAdvancedDeferredCostIncome


    }
}
