using System;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.ManagedDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions
{
    /// <summary>
    /// Opens the project spreadsheets, showing those the selected defines are linked to (all of
    /// them when no selected define is linked). Read-only screens may use it too.
    /// </summary>
    public abstract class ViewSpreadsheetsActionBase : ReadyAwareDirectActionBase,
        IHandle<SelectionChangedClientMessage<ManagedDefineViewModel>>
    {
        private readonly IClientEventBroker _clientEventBroker;
        private ManagedDefineViewModel[] _selectedItems = Array.Empty<ManagedDefineViewModel>();

        protected ViewSpreadsheetsActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
            _clientEventBroker = clientEventBroker;
        }

        public void Handle(SelectionChangedClientMessage<ManagedDefineViewModel> message)
        {
            if (message.ScopeId == LockScope)
            {
                _selectedItems = message.SelectedItems;
            }
        }

        public override void OnExecute()
        {
            var spreadsheetIds = _selectedItems.Where(i => i != null && i.IsLinkedToSpreadsheet)
                                               .Select(i => i.SpreadsheetId)
                                               .Distinct()
                                               .ToArray();
            // The open spreadsheets screen answers the request; when none is open, one is opened
            // showing the same spreadsheets.
            if (!_clientEventBroker.PublishClientRequest(new ViewSpreadsheetsClientRequest(spreadsheetIds), false))
            {
                _clientEventBroker.PublishClientRequest(new ViewClientRequest(typeof(SpreadsheetsViewModel),
                    new ViewRequestParameter("spreadsheetIds", spreadsheetIds)));
            }
        }
    }
}
