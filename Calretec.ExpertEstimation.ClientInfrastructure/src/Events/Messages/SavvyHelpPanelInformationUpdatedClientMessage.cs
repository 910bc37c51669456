/*
 * Declares no members of its own, so whatever it carries comes from ClientMessageBase.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    public class SavvyHelpPanelInformationUpdatedClientMessage : ClientMessageBase
    {
    }
}
