/*
 * Defines the to-do list's Paste split button in the Edit ribbon group. Its reasons for being
 * unavailable are the base class's reasons, followed by one more whenever its scope is not in edit
 * mode.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.TodoList.Actions
{
    using Resources = Calretec.ExpertEstimation.Client.Properties.Resources;
    /// <summary>
    /// Split-button parent that PasteAction and PasteCellAction name through RibbonItemParent. Its
    /// caption, glyph, tooltip and key tip mirror PasteAction.
    /// </summary>
    [RibbonGroup(RibbonGroup.Edit, 4)]
    [RibbonOwnerViewId("F553A5DE-E330-4D9C-A56A-9F9D6BD6DA52")]
    [RibbonGlyph("Paste", IconSize.Small)]
    [RibbonCaption("Paste")]
    [RibbonToolTip("Paste the clipboard contents into this grid.")]
    [RibbonKeyTip("V")]
    public class PasteParentSplitAction : ScopedActionBase, ISplitButtonAction
    {
        /// <summary>
        /// Only the security and edition providers are injected here, and both go straight to the
        /// base. No clipboard or event broker is taken.
        /// </summary>
        public PasteParentSplitAction(
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
        }

        /// <summary>
        /// An empty sequence comes only when the base yields nothing and the scope is being edited.
        /// </summary>
        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var returnValue in base.CanExecuteFailedReasons)
                {
                    yield return returnValue;
                }

                // Repeats the children's edit-mode rule, so the parent reports the same reason as
                // the items beneath it.
                if (!RibbonActionStateContext.MyScopeIsBeingEdited)
                {
                    // Uses the same message as PasteAction, not the shared not-edited message that
                    // PasteCellAction reports.
                    yield return Resources.ToDoListPasteOnlyAvailableWhileEditing;
                }
            }
        }
    }
}
