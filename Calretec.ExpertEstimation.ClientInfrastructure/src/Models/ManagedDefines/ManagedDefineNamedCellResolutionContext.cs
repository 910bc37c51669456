using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Services;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ManagedDefines
{
    /// <summary>
    /// The client's resolution context for the tokenised named cells of managed defines of a cost
    /// schedule item (the server's domain has the same context over its own schedule items).
    /// </summary>
    public class ManagedDefineNamedCellResolutionContext : TokenisedNameCellResolutionContextBase
    {
        /// <summary>
        /// Passes the item's line number as a string, its item number, unit, id and user column
        /// values; costScheduleItem must not be null.
        /// </summary>
        public ManagedDefineNamedCellResolutionContext(Guid projectId, ManagedDefineDto[] managedDefines, ICostScheduleItemDataModel costScheduleItem,
            CostScheduleType type, Dictionary<Guid, string> userDefinedReferenceById)
            : base(projectId, managedDefines, costScheduleItem.LineNumber.ToString(), costScheduleItem.ItemNumber, costScheduleItem.Unit, type,
                costScheduleItem.Id, userDefinedReferenceById, costScheduleItem.UserColumnValues)
        {
        }
    }
}
