/*
 * Direct cost schedule item with hidden state, a provisional sum, nomination type and value, flags
 * for which spreads it receives, zero-sell text and a matrix item link. Every mutator declared
 * here takes the project id as its first argument.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate
{
    public interface IDirectCostScheduleItem : ICostScheduleItem, IScheduleItemMarginSettigs
    {
        bool IsHidden { get; }
        /// <summary>
        /// new hides a ProvisionalSum inherited from a base interface, so a caller holding the item
        /// through that base type reaches the inherited member instead.
        /// </summary>
        new decimal? ProvisionalSum { get; }
        NominationType NominationType { get; }
        decimal NominationValue { get; }
        bool ReceivesOverheadSpread { get; }
        bool ReceivesMarginSpread { get; }
        bool ReceivesPreAdjustmentSpread { get; }
        bool ReceivesPostAdjustmentSpread { get; }
        bool ReceivesRiskAndOpportunitiesSpread { get; }
        bool ReceivesHiddenItemSpread { get; }
        string ZeroSellText { get; }
        bool IsProvisionalSumReadOnly { get; }
        MatrixItemIdentifier MatrixItemIdentifier { get; }

        /// <summary>
        /// The prior state is handed out as a DTO of the same type that
        /// RestoreProvisionalSumFromPreservedState accepts, so a caller can keep it and pass it
        /// back later.
        /// </summary>
        void SetProvisionalSum(Guid projectId, decimal? provisionalSum, out DirectCostScheduleItemProvisionalSumChangingPreviousStateDto previousState);
        void SetMatrixItemIdentifier(Guid projectId, MatrixItemIdentifier matrixItemIdentifier);
        /// <summary>
        /// Sets all nomination settings in one call. The parameters put receivesHiddenItem before
        /// receivesRiskAndOpportunities, the reverse of the property order above, so passing these
        /// booleans by name avoids a swap.
        /// </summary>
        void SetNomination(Guid projectId, NominationType nominationType, decimal nominatedValue, decimal? lockedSellRate, bool receivesOverhead, bool receivesMargin, bool receivesPreAdjustments, bool receivesPostAdjustments, bool receivesHiddenItem, bool receivesRiskAndOpportunities, string zeroSellText);
        void SetIsHidden(Guid projectId, bool isHidden);
        void RestoreProvisionalSumFromPreservedState(Guid projectId, DirectCostScheduleItemProvisionalSumChangingPreviousStateDto previousState);
        void SetEstimatedQuantityForSubcontractor(Guid projectId, decimal? estimatedQuantity);
    }
}
