/*
 * Contract for turning a project's cash flow data into export models: a scenario built from
 * ICashFlowInfo, and escalation options that also need resource folder ids keyed by name.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public interface ICashFlowMapper
    {
        CashFlowScenarioExportModel Map(ICashFlowInfo cashFlowInfo, IVOProject project, ImportResult result);
        CashFlowScenarioEscalationOptionsExportModel MapEscalationOptions(IVOProject project, ImportResult result, IDictionary<string, Guid> resourceFolderIdsByName);
    }
}
