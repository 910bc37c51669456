/*
 * Carries one integer depth. No range check is made, so zero or negative values reach receivers
 * unchanged.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead
{
    public class OverheadCostScheduleMaximumAncestryDepthChangedClientMessage : ClientMessageBase
    {
        public int NewMaximumAncestryDepth { get; }

        public OverheadCostScheduleMaximumAncestryDepthChangedClientMessage(int newMaximumAncestryDepth)
        {
            NewMaximumAncestryDepth = newMaximumAncestryDepth;
        }
    }
}
