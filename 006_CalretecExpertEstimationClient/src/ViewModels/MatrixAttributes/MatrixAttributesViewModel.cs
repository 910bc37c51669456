using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.MatrixAttributes
{
    /// <summary>
    /// The attributes of one matrix (opened with its id), from the matrix provider; the focused attribute is the selection its copy action receives.
    /// </summary>
    [ViewId(ViewIdReference.MatrixAttributesViewModelViewId)]
    public class MatrixAttributesViewModel : ViewModel
    {
        private readonly IMatrixProvider _matrixProvider;
        private MatrixAttributeViewModel _focusedItem;

        public MatrixAttributesViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IMatrixProvider matrixProvider, Guid matrixId)
            : base(clientEventBroker, securityProvider)
        {
            _matrixProvider = matrixProvider;
            MatrixId = matrixId;
            DisplayName = "Matrix Attributes";
            Items = new BindableCollectionEx<MatrixAttributeViewModel>();
        }

        public Guid MatrixId { get; }

        public BindableCollectionEx<MatrixAttributeViewModel> Items { get; }

        public MatrixAttributeViewModel FocusedItem
        {
            get => _focusedItem;
            set
            {
                _focusedItem = value;
                NotifyOfPropertyChange();
                ClientEventBroker.PublishClientMessage(new SelectionChangedClientMessage<MatrixAttributeViewModel>(LockScope,
                    value == null ? Array.Empty<MatrixAttributeViewModel>() : new[] { value }, value)
                {
                    AllItems = Items
                });
            }
        }

        public override void PopulateData()
        {
            Items.ReplaceWith((_matrixProvider.TryGetMatrix(MatrixId, out var matrix) ? matrix.MatrixAttributes : Enumerable.Empty<MatrixAttributeDataModel>())
                .OrderBy(attribute => attribute.SortOrder).Select(attribute => new MatrixAttributeViewModel(attribute)).ToArray());
            FocusedItem = Items.FirstOrDefault(item => item.Id == _focusedItem?.Id) ?? Items.FirstOrDefault();
            IsReady = true;
        }
    }
}
