using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.Matrices;
using Calretec.ExpertEstimation.Client.Providers;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Matrices
{
    /// <summary>
    /// The project's matrices, from the matrix provider; it gives its scope's requests for its matrices, and the focused matrix is the selection its copy action receives.
    /// </summary>
    [RibbonActivateView(typeof(RibbonLocations.HomeTab.MatricesGroup), "Matrices", 10, "MX", "Open the matrices of the project.")]
    [ViewId(ViewIdReference.MatricesViewModelViewId)]
    public class MatricesViewModel : ViewModel, IHandle<MatricesClientRequest>
    {
        private readonly IMatrixProvider _matrixProvider;
        private MatrixViewModel _focusedItem;

        public MatricesViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IMatrixProvider matrixProvider)
            : base(clientEventBroker, securityProvider)
        {
            _matrixProvider = matrixProvider;
            DisplayName = "Matrices";
            Items = new BindableCollectionEx<MatrixViewModel>();
        }

        public BindableCollectionEx<MatrixViewModel> Items { get; }

        public MatrixViewModel FocusedItem
        {
            get => _focusedItem;
            set
            {
                _focusedItem = value;
                NotifyOfPropertyChange();
                ClientEventBroker.PublishClientMessage(new SelectionChangedClientMessage<MatrixViewModel>(LockScope,
                    value == null ? Array.Empty<MatrixViewModel>() : new[] { value }, value)
                {
                    AllItems = Items
                });
            }
        }

        public override void PopulateData()
        {
            Items.ReplaceWith(_matrixProvider.GetAllMatrices().OrderBy(matrix => matrix.MatrixName).Select(matrix => new MatrixViewModel(matrix)).ToArray());
            FocusedItem = Items.FirstOrDefault(item => item.Id == _focusedItem?.Id) ?? Items.FirstOrDefault();
            IsReady = true;
        }

        public void Handle(MatricesClientRequest message)
        {
            if (message.ScopeId != LockScope)
            {
                return;
            }

            message.Items = Items;
            message.IsHandled = true;
        }
    }
}
