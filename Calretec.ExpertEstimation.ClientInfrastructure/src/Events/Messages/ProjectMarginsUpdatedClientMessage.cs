using Calretec.ExpertEstimation.ClientInfrastructure.Events;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// The margins of the current project changed; TotalMargin is the new project total margin.
    /// </summary>
    public class ProjectMarginsUpdatedClientMessage : ClientMessageBase
    {
        public ProjectMarginsUpdatedClientMessage(decimal totalMargin)
        {
            TotalMargin = totalMargin;
        }

        public decimal TotalMargin { get; }
    }
}
