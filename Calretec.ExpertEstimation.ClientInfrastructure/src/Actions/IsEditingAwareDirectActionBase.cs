/*
 * Direct action base whose preconditions put an edit-mode check before the inherited
 * read-only-aware reasons; subclasses choose whether the action needs its scope in edit mode or
 * out of it.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Properties;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Actions
{
    /// <summary>
    /// Actions which are executed directly, and don't allow redo/undo.
    /// </summary>
    public abstract class IsEditingAwareDirectActionBase : ReadOnlyAwareDirectActionBase
    {
        protected IsEditingAwareDirectActionBase(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
        }

        /// <summary>
        /// False by default, which blocks the action while its scope is edited; overriding it to
        /// true inverts that.
        /// </summary>
        protected virtual bool OnlyExecutesWhenInEditMode => false;

        protected virtual string EditingError => Resources.ItemCurrentlyEditedError;

        protected virtual string NotEditingError => Resources.ItemCurrentlyNotEditedError;

        /// <summary>
        /// Defines the precondition for the operation
        /// </summary>
        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                // The two checks need opposite flag values, so with a fixed flag at most one
                // reason is yielded: with false and the scope being edited, EditingError; with
                // true and the scope idle, NotEditingError; when flag and state agree, neither.
                if (RibbonActionStateContext.MyScopeIsBeingEdited && !OnlyExecutesWhenInEditMode)
                    yield return EditingError;
                if (!RibbonActionStateContext.MyScopeIsBeingEdited && OnlyExecutesWhenInEditMode)
                    yield return NotEditingError;

                foreach (var result in base.CanExecuteFailedReasons)
                    yield return result;
            }
        }
    }
}
