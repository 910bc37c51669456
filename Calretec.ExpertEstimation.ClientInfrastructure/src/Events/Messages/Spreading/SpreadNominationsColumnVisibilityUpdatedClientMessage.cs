/*
 * Client message reporting the visibility of eight spread nominations grid columns as separate
 * flags: lock sell rate, zero text, and the receives hidden, overhead, risk and opportunity,
 * pre-adjustment, post-adjustment and margin columns.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Spreading
{
    public class SpreadNominationsColumnVisibilityUpdatedClientMessage : ClientMessageBase
    {
        /// <summary>
        /// All eight parameters are bool, so swapped arguments still compile; positional callers
        /// must follow exactly this order, which the assignments below map one to one onto the
        /// properties of the same names.
        /// </summary>
        public SpreadNominationsColumnVisibilityUpdatedClientMessage(bool isLockSellRateColumnVisible, bool isZeroTextColumnVisible, bool isReceivesHiddenColumnVisible, bool isReceivesOverheadColumnVisible, bool isReceivesRiskAndOppColumnVisible, bool isReceivesPreadjColumnVisible, bool isReceivesPostAdjColumnVisible, bool isReceivesMarginColumnVisible)
        {
            IsLockSellRateColumnVisible = isLockSellRateColumnVisible;
            IsZeroTextColumnVisible = isZeroTextColumnVisible;
            IsReceivesHiddenColumnVisible = isReceivesHiddenColumnVisible;
            IsReceivesOverheadColumnVisible = isReceivesOverheadColumnVisible;
            IsReceivesRiskAndOppColumnVisible = isReceivesRiskAndOppColumnVisible;
            IsReceivesPreadjColumnVisible = isReceivesPreadjColumnVisible;
            IsReceivesPostAdjColumnVisible = isReceivesPostAdjColumnVisible;
            IsReceivesMarginColumnVisible = isReceivesMarginColumnVisible;
        }

        /// <summary>
        /// Each flag is publicly settable, so a receiver may see values that differ from those
        /// passed to the constructor.
        /// </summary>
        public bool IsLockSellRateColumnVisible { get; set; }
        public bool IsZeroTextColumnVisible { get; set; }
        public bool IsReceivesHiddenColumnVisible { get; set; }
        public bool IsReceivesOverheadColumnVisible { get; set; }
        public bool IsReceivesRiskAndOppColumnVisible { get; set; }
        public bool IsReceivesPreadjColumnVisible { get; set; }
        public bool IsReceivesPostAdjColumnVisible { get; set; }
        public bool IsReceivesMarginColumnVisible { get; set; }
    }
}
