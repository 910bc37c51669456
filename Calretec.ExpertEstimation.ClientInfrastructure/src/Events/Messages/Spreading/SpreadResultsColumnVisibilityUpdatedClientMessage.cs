/*
 * Client message with five visibility flags for spread results columns: resource type, hidden,
 * risk and opportunities, pre-adjustment and post-adjustment. Each is set in the constructor and
 * remains writable afterwards.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Spreading
{
    public class SpreadResultsColumnVisibilityUpdatedClientMessage : ClientMessageBase
    {
        /// <summary>
        /// Five bool parameters in a row: a swapped pair still compiles, so positional callers must
        /// match this order exactly.
        /// </summary>
        public SpreadResultsColumnVisibilityUpdatedClientMessage(bool isResourceTypeColumnVisible, bool isHiddenColumnVisible, bool isRiskOpportunitiesColumnVisible, bool isPreAdjustmentColumnVisible, bool isPostAdjustmentColumnVisible)
        {
            IsResourceTypeColumnVisible = isResourceTypeColumnVisible;
            IsHiddenColumnVisible = isHiddenColumnVisible;
            IsRiskOpportunitiesColumnVisible = isRiskOpportunitiesColumnVisible;
            IsPreAdjustmentColumnVisible = isPreAdjustmentColumnVisible;
            IsPostAdjustmentColumnVisible = isPostAdjustmentColumnVisible;
        }

        public bool IsResourceTypeColumnVisible { get; set; }
        public bool IsHiddenColumnVisible { get; set; }
        public bool IsRiskOpportunitiesColumnVisible { get; set; }
        public bool IsPreAdjustmentColumnVisible { get; set; }
        public bool IsPostAdjustmentColumnVisible { get; set; }
    }
}
