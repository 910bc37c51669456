/*
 * Where automatic creation takes place, in the cost estimate or the cost schedule, with display
 * text.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Client.ViewModels.Quotation.QuotationResources
{
    public enum AutoCreateAction
    {
        [Description("In Cost Estimate")]
        InCostEstimate,
        [Description("In Cost Schedule")]
        InCostSchedule
    }
}
