/*
 * Fills a grid with one matrix's defines, ordered by SortOrder, whenever PopulateData runs. It
 * publishes the grid selection whenever either the focused define or the selected defines change.
 * If the provider does not find the matrix, the grid is emptied and the screen still becomes
 * ready.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.MatrixDefines
{
    /// <summary>
    /// The defines of one matrix (opened from the matrix detail with its id and name), in their
    /// sort order, read from the matrix provider.
    /// </summary>
    [ViewId("A5F378B5-DDC6-4C19-B709-E7D21D9044E1")]
    public class MatrixDefinesViewModel : ViewModel
    {
        private readonly IMatrixProvider _matrixProvider;
        private MatrixDefineViewModel _focusedItem;

        public MatrixDefinesViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IMatrixProvider matrixProvider, Guid matrixId, string matrixName)
            : base(clientEventBroker, securityProvider)
        {
            _matrixProvider = matrixProvider;
            MatrixId = matrixId;
            MatrixName = matrixName;
            DisplayName = $"{matrixName} - Defines";
            Items = new BindableCollectionEx<MatrixDefineViewModel>();
            // Every add, remove or reset in the selected defines republishes the selection,
            // together with the focused define and the full list.
            SelectedItems.CollectionChanged += (_, _) => PublishSelection();
        }

        public Guid MatrixId { get; }

        public string MatrixName { get; }

        public BindableCollectionEx<MatrixDefineViewModel> Items { get; }

        /// <summary>
        /// The grid's focused define (its CurrentItem) and selected defines (its SelectedItems):
        /// the selection the screen's actions follow.
        /// </summary>
        public MatrixDefineViewModel FocusedItem
        {
            get => _focusedItem;
            set
            {
                _focusedItem = value;
                NotifyOfPropertyChange();
                // Published on each set, so the focus and the selected items reach listeners
                // together, whichever of them changed.
                PublishSelection();
            }
        }

        public BindableCollectionEx<MatrixDefineViewModel> SelectedItems { get; } = new BindableCollectionEx<MatrixDefineViewModel>(false);

        private void PublishSelection() => PublishGridSelection(SelectedItems, _focusedItem, Items);

        public override void PopulateData()
        {
            var defines = _matrixProvider.TryGetMatrix(MatrixId, out var matrix)
                ? matrix.MatrixDefines.OrderBy(define => define.SortOrder).Select(define => new MatrixDefineViewModel(define)).ToArray()
                : new MatrixDefineViewModel[0];

            // Only Items is replaced here; FocusedItem and SelectedItems are left as they are.
            Items.ReplaceWith(defines);
            // Set after the list is filled, and also when the matrix was not found.
            IsReady = true;
        }
    }
}
