using Calretec.ExpertEstimation.ClientInfrastructure.Events;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Codes
{
    /// <summary>
    /// The code allocations held by the schedule item rows of a code allocation screen changed;
    /// the allocation properties panes read them again.
    /// </summary>
    public class ScheduleItemCodeAllocationViewModelsUpdatedClientMessage : ClientMessageBase
    {
    }
}
