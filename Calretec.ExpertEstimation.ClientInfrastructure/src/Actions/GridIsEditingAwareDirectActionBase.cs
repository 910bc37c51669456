using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Properties;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Actions
{
    /// <summary>
    /// Actions which are executed directly, and don't allow redo/undo, and only when a grid is not being edited.
    /// </summary>
    public abstract class GridIsEditingAwareDirectActionBase : ReadOnlyAwareDirectActionBase
    {
        protected GridIsEditingAwareDirectActionBase(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
        }

        /// <summary>
        /// Override to change the message text; the grid check stays the same.
        /// </summary>
        protected virtual string CurrentlyEditingError => Resources.ItemCurrentlyEditedError;

        /// <summary>
        /// Defines the precondition for the operation
        /// </summary>
        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                // Inherited reasons come first, so the grid-editing reason is always last.
                foreach (var result in base.CanExecuteFailedReasons)
                {
                    yield return result;
                }

                // Read when the sequence is enumerated, not when the action is created.
                if (RibbonActionStateContext.TheGridIsBeingEdited)
                    yield return CurrentlyEditingError;
            }
        }
    }
}
