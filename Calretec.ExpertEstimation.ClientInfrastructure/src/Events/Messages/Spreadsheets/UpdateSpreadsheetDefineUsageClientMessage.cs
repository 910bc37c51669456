/*
 * Parameterless client message with no properties; receivers act on its type alone.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Spreadsheets
{
    public class UpdateSpreadsheetDefineUsageClientMessage : ClientMessageBase
    {
        public UpdateSpreadsheetDefineUsageClientMessage()
        {
        }
    }
}
