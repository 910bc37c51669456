/*
 * Grid view code-behind that exposes the XAML-named CodeSets control as Grid. It cancels an open
 * row edit on the UI thread, keeps a lock-scope Guid that is set from outside, and fills clipboard
 * copy requests with the selected cells.
 */
using System;
using System.Windows.Controls;
using Caliburn.Micro;
using DevExpress.Xpf.Printing;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Views.CodeSets;

public partial class CodeSetsView : ICanCancelEditing, IHaveAGrid
{
    public CodeSetsView()
    {
        InitializeComponent();
    }

    public void CancelEditing()
    {
        // Runs through Execute.OnUIThread so that callers on background threads can still cancel,
        // since the grid view must be touched on the UI thread.
        Execute.OnUIThread(() => CodeSets.View.CancelRowEdit());
    }

    #region IHaveLockScope Implementation

    /// <summary>
    /// Stays Guid.Empty until SetLockScope is called.
    /// </summary>
    public Guid LockScope { get; private set; }

    public void SetLockScope(Guid lockScope)
    {
        LockScope = lockScope;
    }

    #endregion

    #region ICopySelectedCellsToClipboardClient Implementation

    public void Handle(CopySelectedCellsToClipboardClientRequest message)
    {
        // mark the request as handled so that it will be ignored by other
        // handlers
        message.IsHandled = true;

        // Fill the request with the serialized content of the selected cells.
        message.ClipboardFormats = Grid.GetSelectedContentsForClipboard();
    }

    #endregion

    /// <summary>
    /// Clipboard handling and IHaveAGrid consumers share this one grid instance.
    /// </summary>
    public ZoomableGridControl Grid => CodeSets;
}
