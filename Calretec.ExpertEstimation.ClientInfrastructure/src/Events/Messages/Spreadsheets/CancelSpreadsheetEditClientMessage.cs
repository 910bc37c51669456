/*
 * Scoped client message with no payload beyond the scope id handed to ScopedClientMessageBase.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Spreadsheets
{
    public class CancelSpreadsheetEditClientMessage : ScopedClientMessageBase
    {
        public CancelSpreadsheetEditClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
