using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    /// <summary>
    /// Provides functions for querying project global defines.
    /// </summary>
    public interface IGlobalDefinesQueryDomainService
    {
        /// <summary>
        /// Gets global defines of a project.
        /// </summary>
        GlobalDefineListDto GetGlobalDefines(Guid projectId);

        /// <summary>
        /// Gets global defines used by the script processor.
        /// </summary>
        GlobalVariables GetGlobalVariables(Guid projectId);

        /// <summary>
        /// Gets schedule items that may be affected by changing global defines.
        /// </summary>
        /// <param name="projectId">The project containing the schedule and global defines</param>
        /// <param name="data">The global defines to use for calculation</param>
        /// <returns>Schedule items referencing defines that changed</returns>
        IEnumerable<ReferencingScheduleItemToUpdateDto> GetReferencingScheduleItemsWithChangedQuantity(Guid projectId, GlobalDefineListDto data);

        /// <summary>
        /// Version number of the project's global defines; callers can compare it to notice
        /// changes.
        /// </summary>
        int GetCurrentVersion(Guid projectId);

        /// <summary>
        /// Reports how the project's global defines are referenced.
        /// </summary>
        GlobalDefineReferenceCheckDto DefineReferenceStates(Guid currentContextProjectId);
    }
}
