/*
 * Copies the project's post-margin adjustments into the export model one for one, carrying line
 * number, description and amount. An empty list gives an empty array.
 */
using System.Linq;
using Calretec.ExpertEstimation.ImportExport.ExpertProject;

namespace Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport.Mappers
{
    public class PostAdjustmentItemMapper : IPostAdjustmentItemMapper
    {
        public void MapItems(ExpertProjectExportContext context)
        {
            context.ExportModel.PostAdjustmentItems = context.MarginSettings.ProjectMarginSettings.PostMarginAdjustments.Select(i => new PostAdjustmentItem
            {
                PostAdjLineNumber = i.LineNumber,
                PostAdjComment = i.Description,
                PostAdjValue = i.Amount
            }).ToArray();
        }
    }
}
