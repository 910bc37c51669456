/*
 * Copies project details and GST settings into the export model. It then splits the enabled
 * project margins into a corporate margin and an overall margin, which is the sum of all the other
 * margins.
 */
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.ImportExport.ExpertProject;

namespace Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport.Mappers
{
    public class ProjectMapper : IProjectMapper
    {
        public void MapProject(ExpertProjectExportContext context)
        {
            var exportModel = context.ExportModel;
            exportModel.Name = context.Project.Name;
            exportModel.Description = context.Project.Description;
            exportModel.ProjectNameForReporting = context.Project.ProjectNameForReporting;
            exportModel.Client = context.Project.Client;
            exportModel.TermsAndConditions = context.Project.TermsAndConditions;
            exportModel.ApplyGst = context.ApplyGST;
            exportModel.IncludeGstInSellingRates = context.IncludeGSTInSellingRates;
            exportModel.GstAmount = context.Project.SalesTaxRate;

            var projectMargins = context.MarginSettings.ProjectMarginSettings.GetEnabledMargins();
            UpdateMultipleMargins(context, projectMargins, exportModel);
        }
        
        /// <summary>
        /// Each enabled margin's total comes from MarginResults. For example, corporate 5 with two
        /// others at 3 and 2 gives CorporateMargin 5 and OverallMargin 5. If the corporate margin
        /// is not enabled, CorporateMargin is not set here.
        /// </summary>
        private static void UpdateMultipleMargins(ExpertProjectExportContext context, IProjectMargin[] projectMargins, ExpertProjectExportModel exportModel)
        {
            decimal overallMargin = 0;
            foreach (var projectMargin in projectMargins)
            {
                var marginId = projectMargin.Id;
                var calculatedTotalMargin = context.MarginResults.ProjectMarginResults.CalculateTotalMargin(marginId);
                if (marginId == MarginConstants.Corporate.Id)
                {
                    exportModel.CorporateMargin = calculatedTotalMargin;
                    // Skipping to the next margin keeps the corporate margin out of the overall
                    // sum.
                    continue;
                }
                overallMargin += calculatedTotalMargin;
            }
            exportModel.OverallMargin = overallMargin;
        }
    }
}
