using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    public partial class SpreadCalcInvalidSpreadAllocationNotReceivePoolCostsProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public SpreadCalcInvalidSpreadAllocationNotReceivePoolCostsProjectMessage(int? lineNumber, string allocationTypeName, Guid entityId)
            : base(ProjectMessageSource.Spread, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.SpreadCalcInvalidSpreadAllocationNotReceivePoolCosts.FormatWith(lineNumber, allocationTypeName), null, entityId, lineNumber: lineNumber)
        {
            AllocationTypeName = allocationTypeName;
        }
    }
}
