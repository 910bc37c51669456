/*
 * Builds a cell resolution context for one cost schedule item by unpacking that item's fields into
 * the tokenised base context.
 */
using System;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Services;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Contexts
{
    public class ManagedDefineNamedCellResolutionContext : TokenisedNameCellResolutionContextBase
    {

        #region Constructors

		/// <summary>
		/// The item is read in the base call's arguments, so a null item throws before the base
		/// constructor runs. The line number is passed as its ToString form.
		/// </summary>
		public ManagedDefineNamedCellResolutionContext(Guid projectId, ManagedDefineDto[] managedDefines, ICostScheduleItem costScheduleItem, CostScheduleType type, System.Collections.Generic.Dictionary<Guid, string> userDefinedReferenceById)
            : base(projectId, managedDefines, costScheduleItem.LineNumber.ToString(), costScheduleItem.ItemNumber, costScheduleItem.Unit, type, costScheduleItem.Id, userDefinedReferenceById, costScheduleItem.UserColumnValues)
        {
        }
        #endregion Constructors
    }
}
