using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.ManagedDefines
{
    /// <summary>
    /// Asks for the project spreadsheets screen to open, showing the given spreadsheets (all when
    /// none are given).
    /// </summary>
    public class ViewSpreadsheetsClientRequest : ClientRequestBase
    {
        public ViewSpreadsheetsClientRequest(params Guid[] spreadsheetIds)
        {
            SpreadsheetIds = spreadsheetIds ?? Array.Empty<Guid>();
        }

        public Guid[] SpreadsheetIds { get; }
    }
}
