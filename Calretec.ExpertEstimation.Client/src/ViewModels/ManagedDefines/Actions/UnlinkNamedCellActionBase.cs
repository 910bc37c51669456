/*
 * An abstract edit-mode action that cuts the spreadsheet link of the selected defines. Its refusal
 * reason matches the sync action's: a non-empty selection in which nothing is linked.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions
{
    /// <summary>
    /// Removes the spreadsheet cell link of the selected defines; their values stay as they are.
    /// </summary>
    public abstract class UnlinkNamedCellActionBase : ManagedDefinesEditModeActionBase
    {
        protected UnlinkNamedCellActionBase(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider,
            IClientEventBroker clientEventBroker)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                // With no selection, only the base action's reasons are reported.
                if (SelectedItems.Length > 0 && SelectedItems.None(i => i.IsLinkedToSpreadsheet))
                {
                    yield return "No selected managed define is linked to a spreadsheet cell.";
                }
            }
        }

        public override void OnExecute()
        {
            // Unlinked rows are filtered out, so they get no change notification.
            foreach (var item in SelectedItems.Where(i => i.IsLinkedToSpreadsheet))
            {
                // Unlink empties all four spreadsheet fields in one step and notifies every
                // binding. Value is left as it was.
                item.Unlink();
            }
        }
    }
}
