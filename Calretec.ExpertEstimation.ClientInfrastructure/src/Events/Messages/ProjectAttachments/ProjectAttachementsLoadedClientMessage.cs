namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectAttachments
{
    /// <summary>
    /// Tells Project Attachments to Reload
    /// </summary>
    public class ProjectAttachementsLoadedClientMessage : ClientMessageBase
    {
        public ProjectAttachementsLoadedClientMessage()
        {
        }
    }
}
