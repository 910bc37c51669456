/*
 * Contract for applying a nominate string to an existing schedule item model, returning nothing.
 */
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public interface INominateMapper
    {
        void Map(string nominate, int markUpMode, ImportResult result, CostScheduleItemExportModel item, bool isDirect);
    }
}
