/*
 * Copies the project's risk and opportunity lines into the export model, one item per line in
 * their existing order. Each line's Other amount is added to whichever of labour, material, plant
 * or subcontract the context names as its conversion target. For example, with target Plant, Plant
 * 100 and Other 50 export ROPlant 150.
 */
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ImportExport.ExpertProject;

namespace Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport.Mappers
{
    public class RiskOpportunityItemMapper : IRiskOpportunityItemMapper
    {
        public void MapItems(ExpertProjectExportContext context)
        {
            var rholineModels = context.MarginSettings.ProjectMarginSettings.RiskAndOpportunities.Select(i => new RiskOpportunityItem
            {
                ROLineNumber = i.LineNumber,
                ROComment = i.Comment,
                ROLabour = i.Labour + (context.ConvertOtherResourceTypeTo == ResourceType.Labour ? i.Other : 0),
                ROMaterial = i.Material + (context.ConvertOtherResourceTypeTo == ResourceType.Material ? i.Other : 0),
                ROPlant = i.Plant + (context.ConvertOtherResourceTypeTo == ResourceType.Plant ? i.Other : 0),
                ROSubcontract = i.Subcontract + (context.ConvertOtherResourceTypeTo == ResourceType.Subcontract ? i.Other : 0),
                ROPercentLikely = i.PercentageLikely
            });
            context.ExportModel.RiskOpportunityItems = rholineModels.ToArray();
        }
    }
}
