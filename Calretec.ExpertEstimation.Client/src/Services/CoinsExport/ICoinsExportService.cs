/*
 * Exports a model to the named file and reports success as a bool.
 */
using Calretec.ExpertEstimation.ImportExport.Coins;

namespace Calretec.ExpertEstimation.Client.Services.CoinsExport;

public interface ICoinsExportService
{
  bool Export(CoinsExportModel coinsExportModel, string fileName);
}
