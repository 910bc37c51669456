/*
 * Carries one integer depth. Nothing checks its range, so zero or negative values reach receivers
 * unchanged.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct
{
    public class DirectCostScheduleMaximumAncestryDepthChangedClientMessage : ClientMessageBase
    {
        public int NewMaximumAncestryDepth { get; }

        public DirectCostScheduleMaximumAncestryDepthChangedClientMessage(int newMaximumAncestryDepth)
        {
            NewMaximumAncestryDepth = newMaximumAncestryDepth;
        }
    }
}
