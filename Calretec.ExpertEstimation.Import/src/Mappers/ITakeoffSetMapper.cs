/*
 * Contract that takes cost schedule items and writes its output into the import result instead of
 * returning it.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Import.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public interface ITakeoffSetMapper
    {
        void Map(IEnumerable<VOScheduleItem> costScheduleItems, ImportResult result);
    }
}
