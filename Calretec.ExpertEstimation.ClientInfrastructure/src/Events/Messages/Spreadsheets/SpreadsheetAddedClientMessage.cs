/*
 * Parameterless client message with no properties; its type is the notification.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Spreadsheets
{
    public class SpreadsheetAddedClientMessage : ClientMessageBase
    {
        public SpreadsheetAddedClientMessage()
        {
        }
    }
}
