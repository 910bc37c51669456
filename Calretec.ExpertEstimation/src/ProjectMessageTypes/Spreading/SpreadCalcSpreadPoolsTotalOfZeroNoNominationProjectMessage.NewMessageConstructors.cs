using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    public partial class SpreadCalcSpreadPoolsTotalOfZeroNoNominationProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public SpreadCalcSpreadPoolsTotalOfZeroNoNominationProjectMessage(int? lineNumber, string itemName, Guid entityId)
            : base(ProjectMessageSource.Spread, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.SpreadCalcSpreadPoolsTotalOfZeroNoNomination.FormatWith(lineNumber, itemName), null, entityId, lineNumber: lineNumber, entityName: itemName)
        {
            ItemName = itemName;
        }

        /// <summary>
        /// A new message for an item whose selected pools total the given value (zero); it has no
        /// line number.
        /// </summary>
        public SpreadCalcSpreadPoolsTotalOfZeroNoNominationProjectMessage(string itemName, decimal poolsTotal, Guid entityId)
            : this((int?)null, itemName, entityId)
        {
        }
    }
}
