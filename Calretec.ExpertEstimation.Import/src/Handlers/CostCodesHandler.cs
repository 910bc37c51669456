/*
 * Turns the project's cost codes into a single code set named "Cost Codes" with a new Guid, its
 * items mapped from the cost codes together with the resources and schedule items, and stores it
 * as the only entry of CodeSets.
 */
using System;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Import.Mappers;
using System.Linq;
using Calretec.ExpertEstimation.Import.Model;

namespace Calretec.ExpertEstimation.Import.Handlers
{
    public class CostCodesHandler : IHandler
    {
        private readonly ICostCodeMapper _costCodeMapper;

        public CostCodesHandler(ICostCodeMapper costCodeMapper)
        {
            _costCodeMapper = costCodeMapper;
        }

        public int Order => HandlerOrder.CostCodes;

        public void Handle(IVOProject voproject, ImportResult result)
        {
            // With no cost codes, CodeSets is left as it was.
            if (voproject.CostCodes.Any())
            {
                var codeSet = new CodeSetExportModel
                {
                    Id = Guid.NewGuid(),
                    Name = "Cost Codes",
                    Items = _costCodeMapper.MapCostCodes(voproject.CostCodes, voproject.Resources, voproject.ScheduleItems, result)
                };

                result.Project.CodeSets = new CodeSetExportModel[] { codeSet };
            }
        }
    }
}
