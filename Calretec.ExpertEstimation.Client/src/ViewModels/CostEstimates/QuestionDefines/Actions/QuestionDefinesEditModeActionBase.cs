/*
 * Base for the question define actions that run only in edit mode and act on the current
 * selection. It keeps the selection up to date by handling selection-changed messages and
 * re-evaluating whether the action can run. It fetches the defines of its lock scope through a
 * client request each time it needs them. A helper renumbers defines into a gap-free sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.QuestionDefines;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.QuestionDefines.Actions
{
    /// <summary>
    /// Shared part of the actions that change the question defines shown in the grid of their
    /// lock scope: they run only while the defines are edited, on the selected defines.
    /// </summary>
    public abstract class QuestionDefinesEditModeActionBase : IsEditingAwareDirectActionBase,
        IHandle<SelectionChangedClientMessage<QuestionDefineViewModel>>
    {
        protected QuestionDefinesEditModeActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
            ClientEventBroker = clientEventBroker;
        }

        protected IClientEventBroker ClientEventBroker { get; }

        /// <summary>
        /// Empty until the first selection message, so an action that needs a selection can't run
        /// before then.
        /// </summary>
        protected QuestionDefineViewModel[] SelectedItems { get; private set; } = Array.Empty<QuestionDefineViewModel>();

        /// <summary>
        /// The action is limited to edit mode through the base class's check.
        /// </summary>
        protected override bool OnlyExecutesWhenInEditMode => true;

        /// <summary>
        /// Derived actions that don't act on a selection, such as adding, override this to false.
        /// </summary>
        protected virtual bool RequiresSelection => true;

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                // The no-selection reason appears only when a selection is required and none is
                // held.
                if (RequiresSelection && SelectedItems.Length == 0)
                {
                    yield return "No question define is selected.";
                }
            }
        }

        public void Handle(SelectionChangedClientMessage<QuestionDefineViewModel> message)
        {
            // Null entries in the message are dropped, then CanExecute is re-raised so the reasons
            // are evaluated against the new selection.
            SelectedItems = message.SelectedItems.Where(i => i != null).ToArray();
            NotifyCanExecuteChanged();
        }

        protected BindableCollectionEx<QuestionDefineViewModel> GetItems()
        {
            var request = new QuestionDefinesClientRequest(LockScope);
            ClientEventBroker.PublishClientRequest(request, true);
            // Null Items from the request yields a new empty collection, so callers never receive
            // null.
            return request.Items ?? new BindableCollectionEx<QuestionDefineViewModel>();
        }

        /// <summary>
        /// Numbers the defines 1, 2, 3... in their current order.
        /// </summary>
        protected static void Renumber(IEnumerable<QuestionDefineViewModel> items)
        {
            // Numbers restart at 1 in the current order, with no gaps: order numbers 2, 5 and 9
            // become 1, 2 and 3.
            var orderNumber = 1;
            foreach (var item in items.OrderBy(i => i.OrderNumber).ToArray())
            {
                item.OrderNumber = orderNumber++;
            }
        }
    }
}
