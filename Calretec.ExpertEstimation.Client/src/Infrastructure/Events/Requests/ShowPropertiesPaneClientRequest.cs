using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests
{
    /// <summary>
    /// Asks the screen of the scope (one that supports a properties pane) to show its properties
    /// pane for the selected items.
    /// </summary>
    public class ShowPropertiesPaneClientRequest : ScopedClientRequestBase
    {
        public ShowPropertiesPaneClientRequest(Guid lockScope) : base(lockScope)
        {
        }
    }
}
