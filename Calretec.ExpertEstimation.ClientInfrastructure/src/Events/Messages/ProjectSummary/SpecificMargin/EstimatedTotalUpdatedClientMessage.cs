namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary.SpecificMargin
{
    /// <summary>
    /// Tells Project Summary That the Estimated Total Has Been Updated
    /// </summary>
    public class EstimatedTotalUpdatedClientMessage : ClientMessageBase
    {
        public EstimatedTotalUpdatedClientMessage()
        {
        }
    }
}
