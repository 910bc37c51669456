/*
 * Builds on IProjectModelDataProvider to find subcontractor comparisons by comparison id, by cost
 * schedule item id, or by subcontractor or subcontractor item id, with name availability checks
 * and retrieval of all comparisons or those matching an id array.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.SubcontractorComparison;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces
{
    public interface ISubcontractorComparisonProvider : IProjectModelDataProvider
    {
        /// <summary>
        /// The Try methods return a bool with out values, so callers read the out values only when
        /// the call returns true.
        /// </summary>
        bool TryGetComparison(Guid id, out SubcontractorComparisonDataModel comparison);
        bool TryGetComparisonByScheduleItemId(Guid costScheduleItemId, out SubcontractorComparisonDataModel comparison);

        bool TryGetComparisonItemByScheduleItemId(Guid costScheduleItemId, out SubcontractorComparisonItemDataModel comparisonItem);

        /// <summary>
        /// Resolves a subcontractor item id to its comparison, its subcontractor and the item
        /// itself in one call.
        /// </summary>
        bool TryGetSubcontractorItemById(Guid id, out SubcontractorComparisonDataModel comparison, out SubcontractorDataModel subcontractor,
            out SubcontractorItemDataModel subcontractorItem);

        bool TryGetSubcontractorById(Guid subcontractorId, out SubcontractorComparisonDataModel comparison,
            out SubcontractorDataModel subcontractor);

        bool IsNameAvailable(Guid comparisonId, string newName);

        IReadOnlyCollection<SubcontractorComparisonDataModel> GetAllComparisons();
        IReadOnlyCollection<SubcontractorComparisonDataModel> GetComparisonsById(Guid[] ids);
        /// <summary>
        /// Takes both the subcontractor id and the comparison id, where the comparison check takes
        /// only the comparison id.
        /// </summary>
        bool IsSubcontractorNameAvailable(Guid subcontractorId, Guid comparisonId, string newName);
    }
}
