/*
 * Carries an activated RibbonContainerViewModel and, optionally, the lock scope id that was active
 * before it. The view model has a public setter, while the previous scope id is getter-only.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture
{

    public class ViewModelActivatedClientMessage : ClientMessageBase
    {
        public RibbonContainerViewModel ViewModel { get; set; }
        public Guid? PreviousLockScopeId { get; }

        /// <summary>
        /// The previousLockScopeId argument defaults to null, so callers that omit it produce a
        /// message with no previous scope.
        /// </summary>
        public ViewModelActivatedClientMessage(RibbonContainerViewModel viewModel, Guid? previousLockScopeId = null)
        {
            ViewModel = viewModel;
            PreviousLockScopeId = previousLockScopeId;
        }

    }
}
