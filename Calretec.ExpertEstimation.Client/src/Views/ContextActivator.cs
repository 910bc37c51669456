using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;

namespace Calretec.ExpertEstimation.Client.Views
{
    /// <summary>
    /// Opens (or brings forward) the screen for an activation context through the contextual view
    /// activator that takes that kind of context; a context none takes opens nothing.
    /// </summary>
    public class ContextActivator : IContextActivator
    {
        private readonly IEnumerable<IContextualViewActivator> _activators;

        public ContextActivator(IEnumerable<IContextualViewActivator> activators)
        {
            _activators = activators;
        }

        public void ActivateViewForContext(IActivationContext context, bool openResultsInExistingWindow = false)
        {
            _activators.FirstOrDefault(a => a.CanActivate(context))?.Activate(context, openResultsInExistingWindow);
        }
    }
}
