using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.RestoreAutosave;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions
{
    /// <summary>
    /// Opens the dialog listing the autosaves of this cost estimate; the dialog restores the one
    /// the user accepts into the estimate being edited.
    /// </summary>
    [RibbonCaption("Recover Autosave")]
    [RibbonKeyTip("RA")]
    [RibbonGlyph("Undo")]
    [RibbonToolTip("Restore the cost estimate from one of its autosaves.")]
    public abstract class RecoverAutosaveActionBase : IsEditingAwareDirectActionBase, IButtonAction
    {
        private readonly RestoreCostEstimateAutosaveViewModel.Factory _viewModelFactory;
        private readonly IModalDialogProvider _modalDialogProvider;

        protected RecoverAutosaveActionBase(IClientEventBroker clientEventBroker,
            RestoreCostEstimateAutosaveViewModel.Factory viewModelFactory, IModalDialogProvider modalDialogProvider,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            ClientEventBroker = clientEventBroker;
            _viewModelFactory = viewModelFactory;
            _modalDialogProvider = modalDialogProvider;
        }

        protected IClientEventBroker ClientEventBroker { get; }

        /// <summary>
        /// The restored lines replace the edited ones, so the estimate must be in edit mode.
        /// </summary>
        protected override bool OnlyExecutesWhenInEditMode => true;

        public override void OnExecute()
        {
            _modalDialogProvider.ShowModal(_viewModelFactory(LockScope));
        }
    }
}
