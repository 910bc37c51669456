using System.Windows.Input;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.BaseActions
{
    /// <summary>
    /// Ribbon command of a grid screen that lets the user pick one of the screen's line numbers and
    /// moves the screen to it; each screen's action says how (OnExecute).
    /// </summary>
    [RibbonToolTip("Go to a line.")]
    [RibbonCaption("Go To Line")]
    [RibbonGlyph("GoToLine", IconSize.Medium)]
    [Shortcut(ModifierKeys.Control, Key.G)]
    public abstract class GoToLineBaseAction : ReadyAwareDirectActionBase
    {
        protected GoToLineBaseAction(
            IClientEventBroker clientEventBroker,
            IModalDialogProvider modalDialogProvider,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
            ClientEventBroker = clientEventBroker;
            ModalDialogProvider = modalDialogProvider;
        }

        protected IClientEventBroker ClientEventBroker { get; }

        protected IModalDialogProvider ModalDialogProvider { get; }
    }
}
