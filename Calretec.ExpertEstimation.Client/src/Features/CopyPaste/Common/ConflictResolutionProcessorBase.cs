using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.LifetimeTracking;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Common
{
    /// <summary>
    /// The flow every paste follows: find the clashes, let the user decide them in a popup when
    /// needed, then turn the decisions into paste requests.
    /// </summary>
    public abstract class ConflictResolutionProcessorBase<TContext, TDecisions, TResults>
        where TContext : ConflictResolutionProcessorContext<TDecisions>
        where TDecisions : ConflictResolutionDecisions
        where TResults : class
    {
        private readonly IModalDialogProvider _modalDialogProvider;
        private readonly ILifetimeTracker _lifetimeTracker;
        private readonly ILifetimeReference _lifetimeReference;

        protected ConflictResolutionProcessorBase(IModalDialogProvider modalDialogProvider, ILifetimeTracker lifetimeTracker, ILifetimeReference lifetimeReference)
        {
            _modalDialogProvider = modalDialogProvider;
            _lifetimeTracker = lifetimeTracker;
            _lifetimeReference = lifetimeReference;
        }

        /// <summary>
        /// Returns null when the user cancels the popup, or when the view that started the paste
        /// has closed meanwhile.
        /// </summary>
        protected TResults DoResolveAnyConflicts(TContext context)
        {
            context.Decisions = GetConflictDecisionsToContext(context);

            if (context.Decisions.ShowWindow)
            {
                if (!_lifetimeTracker.Exists(_lifetimeReference))
                {
                    return null;
                }

                if (_modalDialogProvider.ShowModal(GetPopup(context)) != true)
                {
                    return null;
                }

                if (!_lifetimeTracker.Exists(_lifetimeReference))
                {
                    return null;
                }
            }

            return ProcessDecisions(context);
        }

        protected abstract TDecisions GetConflictDecisionsToContext(TContext context);

        protected abstract PopupViewModel GetPopup(TContext context);

        protected abstract TResults ProcessDecisions(TContext context);
    }
}
