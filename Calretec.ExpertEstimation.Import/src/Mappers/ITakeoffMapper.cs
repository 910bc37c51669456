/*
 * Contract for parsing one takeoff string into a takeoff export model.
 */
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public interface ITakeoffMapper
    {
        TakeOffExportModel Map(string takeoff);
    }
}
