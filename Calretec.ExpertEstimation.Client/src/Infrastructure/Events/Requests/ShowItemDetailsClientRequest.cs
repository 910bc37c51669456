using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests
{
    /// <summary>
    /// Asks the cost estimate screen of the scope to show or hide its item details pane; the
    /// screen answers with the state it shows.
    /// </summary>
    public class ShowItemDetailsClientRequest : ScopedClientRequestBase
    {
        public ShowItemDetailsClientRequest(Guid lockScope, bool? show) : base(lockScope)
        {
            Show = show;
        }

        /// <summary>
        /// The state to set; null only asks for the current state.
        /// </summary>
        public bool? Show { get; }

        public bool IsShown { get; set; }
    }
}
