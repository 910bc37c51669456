/*
 * Appends a new, empty define whose order number is one above the highest already in the list. It
 * is built through the injected factory under the action's lock scope.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions
{
    /// <summary>
    /// Adds an empty define after the last one (order numbers stay sequential from 1).
    /// </summary>
    public abstract class AddDefineActionBase : ManagedDefinesEditModeActionBase
    {
        private readonly ManagedDefineViewModel.Factory _managedDefineFactory;

        protected AddDefineActionBase(IClientEventBroker clientEventBroker, ManagedDefineViewModel.Factory managedDefineFactory,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
            _managedDefineFactory = managedDefineFactory;
        }

        protected override bool RequiresSelection => false;

        public override void OnExecute()
        {
            var items = GetItems();
            // The empty-list check avoids Max, which throws on an empty sequence. For order
            // numbers 1, 2 and 5, the new define gets 6, so gaps are kept, not filled.
            var orderNumber = items.Count == 0 ? 1 : items.Max(i => i.OrderNumber) + 1;
            // Only OrderNumber is set on the new DTO.
            items.Add(_managedDefineFactory(LockScope, new ManagedDefineDto { OrderNumber = orderNumber }));
        }
    }
}
