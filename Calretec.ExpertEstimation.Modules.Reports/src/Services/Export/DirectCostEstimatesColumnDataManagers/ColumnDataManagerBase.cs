/*
 * Turns nullable decimal amounts into spreadsheet cell values for the direct cost estimates
 * export. Quantity, rate and total values each use their own replace-zero option and the shared
 * replacement text, all read from the context's options view model, and all three go through the
 * same private translation.
 */
using DevExpress.Export.Xl;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Models;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.Export.DirectCostEstimatesColumnDataManagers
{
    public abstract class ColumnDataManagerBase
    {
        protected XlVariantValue GetQuantityVariantValue(decimal? value, DirectCostEstimatesReportXLSXExportContext context)
        {
            return TranslateValue(context.OptionsViewModel.ReportOptionsModel.ReplaceZeroValueQuantity,
                context.OptionsViewModel.GeneralReportingOptions.ZeroValueReplacement, value);
        }

        protected XlVariantValue GetRateVariantValue(decimal? value,
    DirectCostEstimatesReportXLSXExportContext context)
        {
            return TranslateValue(context.OptionsViewModel.ReportOptionsModel.ReplaceZeroValueRate,
                context.OptionsViewModel.GeneralReportingOptions.ZeroValueReplacement, value);
        }

        protected XlVariantValue GetTotalVariantValue(decimal? value,
            DirectCostEstimatesReportXLSXExportContext context)
        {
            return TranslateValue(context.OptionsViewModel.ReportOptionsModel.ReplaceZeroValueTotal,
                context.OptionsViewModel.GeneralReportingOptions.ZeroValueReplacement, value);
        }

        /// <summary>
        /// Null and zero are handled the same way. When replace is on, the cell gets the
        /// replacement text; otherwise the cell value is null. Any other amount becomes a double,
        /// so 12.5m is written as the number 12.5.
        /// </summary>
        private XlVariantValue TranslateValue(bool replace, string replacementCharacter, decimal? value)
        {
            if (value == null || value == decimal.Zero)
            {
                return replace ? replacementCharacter : null;
            }
            return (double) value.Value;
        }
    }
}
