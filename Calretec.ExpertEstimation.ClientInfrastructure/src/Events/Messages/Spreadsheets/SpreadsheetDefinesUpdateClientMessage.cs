/*
 * Client message whose UpdatedSpreadsheetIds is set after construction and stays null until then.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Spreadsheets
{
    public class SpreadsheetDefinesUpdateClientMessage : ClientMessageBase
    {
        public SpreadsheetDefinesUpdateClientMessage()
        {
        }

        public Guid[] UpdatedSpreadsheetIds { get; set; }
    }
}
