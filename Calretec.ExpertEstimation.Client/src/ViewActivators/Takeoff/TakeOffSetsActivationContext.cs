using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;

namespace Calretec.ExpertEstimation.Client.ViewActivators.Takeoff
{
    /// <summary>
    /// Opens the take-off sets screen with one take-off set highlighted (e.g. a search or replace
    /// hit on the set's name, description or reference name). The take-off screen of that set
    /// matches it too, so Take Off brings forward the set's own take-off.
    /// </summary>
    public class TakeOffSetsActivationContext : IHighlightByIdActivationContext
    {
        public TakeOffSetsActivationContext(Guid takeOffSetId)
        {
            Id = takeOffSetId;
        }

        /// <summary>
        /// The take-off set to highlight.
        /// </summary>
        public Guid Id { get; }
    }
}
