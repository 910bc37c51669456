/*
 * Moves the single selected question define before the previous one by exchanging their order
 * numbers. It adds a one-selection reason to the base checks, and does nothing when there is no
 * selection or no define before it.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.QuestionDefines.Actions
{
    /// <summary>
    /// Moves the selected question define one place up: it swaps order numbers with the define
    /// before it.
    /// </summary>
    public abstract class MoveDefineUpActionBase : QuestionDefinesEditModeActionBase
    {
        protected MoveDefineUpActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }

        /// <summary>
        /// More than one selected define is reported as a reason the action can't run.
        /// </summary>
        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                if (SelectedItems.Length > 1)
                {
                    yield return "Only one question define can be moved at a time.";
                }
            }
        }

        public override void OnExecute()
        {
            // Only the first selected define is moved. With none, the method returns without
            // change.
            var selected = SelectedItems.FirstOrDefault();
            if (selected == null)
            {
                return;
            }

            var items = GetItems();
            // The first define has nowhere to go.
            var neighbour = items.Where(i => i.OrderNumber < selected.OrderNumber).OrderByDescending(i => i.OrderNumber).FirstOrDefault();
            if (neighbour == null)
            {
                return;
            }

            // The two defines swap their numbers, so gaps stay as they were: selected 4 and
            // previous 2 become 2 and 4.
            var orderNumber = selected.OrderNumber;
            selected.OrderNumber = neighbour.OrderNumber;
            neighbour.OrderNumber = orderNumber;
        }
    }
}
