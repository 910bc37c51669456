/*
 * Code-behind for the templates grid named Items. It exposes that grid and a lock scope to shared
 * client code, cancels the pending row edit on request or on a cancel-edit message, and answers
 * clipboard copy requests with the selected cells.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceCalculations.Templates;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Views.ResourceCalculationTemplates
{
    public partial class ResourceCalculationTemplatesView : UserControl, IHaveAGrid, IHaveLockScope, ICanCancelEditing,
        IHandle<CancelResourceCalculationTemplateEditClientMessage>, IHandle<CopySelectedCellsToClipboardClientRequest>
    {
        public ResourceCalculationTemplatesView()
        {
            InitializeComponent();
        }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        public Guid LockScope { get; private set; }

        public ClientInfrastructure.Controls.ZoomableGridControl Grid => Items;

        public void CancelEditing()
        {
            // Runs on the UI thread so message handlers on other threads can call it.
            Execute.OnUIThread(() => Items.View.CancelRowEdit());
        }

        public void Handle(CancelResourceCalculationTemplateEditClientMessage clientMessage)
        {
            CancelEditing();
        }

        public void Handle(CopySelectedCellsToClipboardClientRequest message)
        {
            message.IsHandled = true;
            // Fills the request with the grid's selected contents in clipboard formats after
            // marking it handled.
            message.ClipboardFormats = Grid.GetSelectedContentsForClipboard();
        }
    }
}
