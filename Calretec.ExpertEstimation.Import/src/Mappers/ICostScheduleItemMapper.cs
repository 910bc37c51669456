/*
 * Contract for mapping schedule items to cost schedule item models, with direct and overhead items
 * mapped by separate methods.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public interface ICostScheduleItemMapper
    {
        /// <summary>
        /// Overhead items take a lookup of int ids keyed by string, the same lookup type used for
        /// specific allocations.
        /// </summary>
        CostScheduleItemExportModel MapOverheadItem(VOScheduleItem voitem, ImportResult result, Dictionary<string, int> directIdLookup);

        CostScheduleItemExportModel MapDirectItem(VOScheduleItem voitem, ImportResult result);

        /// <summary>
        /// Adds allocations to an item that is already mapped instead of returning a new one.
        /// </summary>
        void MapSpecificAllocations(CostScheduleItemExportModel item, VOScheduleItem voitem, Dictionary<string, int> directIdLookup);
    }
}
