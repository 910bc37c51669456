/*
 * Contract for building code export models from cost codes, together with the resources and cost
 * schedule items passed alongside them.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public interface ICostCodeMapper
    {
        CodeExportModel[] MapCostCodes(IEnumerable<VOCostCode> voCodes, IEnumerable<VOResource> voResources, IEnumerable<VOScheduleItem> voCostScheduleItems, ImportResult result);
    }
}
