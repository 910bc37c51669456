/*
 * Groups three arrays of user column models, one each for added, removed and updated columns, so a
 * receiver can handle every column change from one message. Each array is stored as given, with no
 * copy and no null check.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct
{
    public class DirectCostScheduleUserColumnsChangedClientMessage : ClientMessageBase
    {
        public DirectCostScheduleUserColumnsChangedClientMessage(UserColumnModel[] added, UserColumnModel[] removed, UserColumnModel[] updated)
        {
            Added = added;
            Removed = removed;
            Updated = updated;
        }

        public UserColumnModel[] Added { get; }
        public UserColumnModel[] Removed { get; }
        public UserColumnModel[] Updated { get; }
    }
}
