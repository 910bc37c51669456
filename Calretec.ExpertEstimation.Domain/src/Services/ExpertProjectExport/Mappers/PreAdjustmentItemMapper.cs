/*
 * Copies each pre-margin adjustment into the export model with its line number, comment and four
 * resource type amounts.
 */
using System.Linq;
using Calretec.ExpertEstimation.ImportExport.ExpertProject;

namespace Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport.Mappers
{
    public class PreAdjustmentItemMapper : IPreAdjustmentItemMapper
    {
        public void MapItems(ExpertProjectExportContext context)
        {
            context.ExportModel.PreAdjustmentItems = context.MarginSettings.ProjectMarginSettings.PremarginAdjustments.Select(i => new PreAdjustmentItem
            {
                PreAdjLineNumber = i.LineNumber,
                PreAdjComment = i.Comment,
                PreAdjLabour = i.Labour + (context.ConvertOtherResourceTypeTo == Enums.ResourceType.Labour ? i.Other : 0),
                PreAdjMaterial = i.Material + (context.ConvertOtherResourceTypeTo == Enums.ResourceType.Material ? i.Other : 0),
                PreAdjPlant = i.Plant + (context.ConvertOtherResourceTypeTo == Enums.ResourceType.Plant ? i.Other : 0),
                PreAdjSubcontract = i.Subcontract + (context.ConvertOtherResourceTypeTo == Enums.ResourceType.Subcontract ? i.Other : 0)
            }).ToArray();
        }
    }
}
