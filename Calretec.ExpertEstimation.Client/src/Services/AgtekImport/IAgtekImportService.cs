/*
 * Declares two import contracts. One imports a file given its path. The other reshapes parsed
 * takeoff rows and checks them against the existing take-off sets. Because the four conflict lists
 * are out parameters, every implementation must assign all of them before returning normally.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Models.AgtekImport;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets;
using Calretec.ExpertEstimation.ImportExport.Agtek;

namespace Calretec.ExpertEstimation.Client.Services.AgtekImport;

public interface IAgtekImportService
{
  AgtekImportResponse Import(string filePath);
}

public interface IAgtekTransformerService
{
  IReadOnlyCollection<StructureWithDefines> TransformToStructureWithDefines(
    IReadOnlyCollection<AgtekTakeoffImportModel> importData,
    IReadOnlyList<TakeOffSetItemViewModel> existingTakeOffSets,
    out List<string> takeOffSetConflicts,
    out List<string> globalDefineConflicts,
    out List<string> localDefineConflicts,
    out List<string> structureConflicts
  );

  (bool atLeastOneItemIgnored, string[] warnings, IReadOnlyCollection<AgtekTakeoffImportModel> transformedTakeoffData)
    TransformTakeoffSheet(IReadOnlyCollection<AgtekTakeoffImportModel> takeoffData, bool isCalcSheet);

}
