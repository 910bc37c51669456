/*
 * Broadcasts a count of project messages for each level as one dictionary handed over at
 * construction.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Events;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// The number of project messages at each level changed.
    /// </summary>
    public class ProjectMessagesChangedClientMessage : ClientMessageBase
    {
        public ProjectMessagesChangedClientMessage(Dictionary<ProjectMessageLevel, int> messageCountByLevel)
        {
            // Stored by reference rather than copied, so later changes by the publisher show
            // through to subscribers.
            MessageCountByLevel = messageCountByLevel;
        }

        public Dictionary<ProjectMessageLevel, int> MessageCountByLevel { get; }
    }
}
