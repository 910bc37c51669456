/*
 * Kinds of element a spreadsheet can link to: global defines, base resource rates, and managed
 * defines of cost schedules, group resources, quotation and subcontractor comparisons, matrix
 * templates and resource calculation sheets. Each member except None has display text in a
 * Description attribute.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets.SpreadsheetsPropertiesPaneItemViewModels
{
    public enum SpreadsheetLinkElementType
    {
        /// <summary>
        /// None is the default value, 0, and the only member without a Description attribute.
        /// </summary>
        None,

        [Description("Global Define")]
        GlobalDefine,

        [Description("Resource Base Rate")]
        BaseResourceBaseRate,

        [Description("Resource Sell Rate")]
        BaseResourceSellRate,

        [Description("Direct Cost Schedule")]
        DirectCostScheduleManagedDefine,

        [Description("Overhead Cost Schedule")]
        OverheadCostScheduleManagedDefine,

        [Description("Group Resource")]
        GroupResourceManagedDefine,

        [Description("Quotation Comparison - Independent Cost Estimate")]
        QuotationComparisonIndependentCostEstimateManagedDefine,

        [Description("Subcontractor Comparison - Item Cost Estimate")]
        SubcontractorItemManagedDefine,

        [Description("Subcontractor Comparison - Independent Cost Estimate")]
        SubcontractorIndependentManagedDefine,

        [Description("Matrix Item Cost Estimate Template")]
        MatrixItemCostEstimateTemplateManagedDefine,

        [Description("Resource Calculation Sheet")]
        ResourceCalculationSheetManagedDefine
    }
}
