/*
 * Changes the item collection from GetItems in place: the selected defines are taken out, then the
 * rest get new order numbers. CanExecuteFailedReasons extends the base list of reasons.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions
{
    /// <summary>
    /// Removes the selected defines and numbers the rest again from 1. A define that a formula
    /// uses can't be removed.
    /// </summary>
    public abstract class RemoveDefineActionBase : ManagedDefinesEditModeActionBase
    {
        protected RemoveDefineActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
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

                // Comes after the base reasons, so those are listed first; any number of
                // referenced selections yields this one reason.
                if (SelectedItems.Any(i => i.IsBeingReferenced))
                {
                    yield return "A selected managed define is used by a formula.";
                }
            }
        }

        public override void OnExecute()
        {
            var items = GetItems();
            foreach (var item in SelectedItems)
            {
                items.Remove(item);
            }

            var orderNumber = 1;
            // ToArray fixes the sorted order before any OrderNumber changes; for example,
            // remaining numbers 2, 5 and 7 become 1, 2 and 3.
            foreach (var item in items.OrderBy(i => i.OrderNumber).ToArray())
            {
                item.OrderNumber = orderNumber++;
            }
        }
    }
}
