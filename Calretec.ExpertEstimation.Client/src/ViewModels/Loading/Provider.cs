/*
 * Lists data providers, each with display text supplied through a Description attribute.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Client.ViewModels.Loading
{
    /// <summary>
    /// Values are implicit and follow declaration order from 0, so inserting a member shifts every
    /// later value.
    /// </summary>
    public enum Provider
    {
        [Description("Resources")]
        Resource,

        [Description("Direct Costs")]
        DirectCost,

        [Description("Overhead Costs")]
        OverheadCost,

        [Description("Metrics")]
        Metrics,
        
        [Description("Subcontractor Comparison")]
        SubcontractorComparison,

        [Description("Quotation Comparison")]
        QuotationComparison,

        [Description("Take Off")]
        TakeOff,

        [Description("Codes")]
        Codes,

        [Description("Cash Flow")]
        CashFlow,

        /// <summary>
        /// The member name is singular while its display text is plural, as with Resource and
        /// Resources.
        /// </summary>
        [Description("Matrices")]
        Matrix,

        [Description("Cost Estimates")]
        CostEstimates
    }
}
