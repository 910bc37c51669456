/*
 * Defines a ribbon action that lets the user jump to a line of the current cost estimate. It asks
 * the event broker for the last line number in the current LockScope, shows a go-to-line dialog
 * bounded by that number, and publishes a message carrying the chosen line. The answer is read
 * back from the same request object straight after it is published. If there are no lines, or the
 * dialog is not confirmed with a usable line, nothing is published.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.ViewModels.GoToLine;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.CostEstimate;

namespace Calretec.ExpertEstimation.Client.ViewModels.BaseActions
{
	/// <summary>
	/// Sets the privilege needed to run the action, its ribbon caption, tooltip, key tip and glyph,
	/// and the Ctrl+G shortcut.
	/// </summary>
	[Privilege(typeof(GoToLinePrivilege))]
    [RibbonKeyTip("MT")]
    [RibbonToolTip("Go to the selected Cost Estimate line.")]
    [RibbonCaption("Go To Line")]
    [RibbonGlyph("GoToLine", IconSize.Medium)]
    [Shortcut(ModifierKeys.Control, Key.G)]
	public abstract class CostEstimateGotoLineActionBase : ReadyAwareDirectActionBase
	{
		private readonly IClientEventBroker _clientEventBroker;
		private readonly IModalDialogProvider _modalDialogProvider;

		protected CostEstimateGotoLineActionBase(
			IClientEventBroker clientEventBroker,
			IModalDialogProvider modalDialogProvider,
			ISecurityProvider securityProvider,
			IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
		{
			_clientEventBroker = clientEventBroker;
			_modalDialogProvider = modalDialogProvider;
		}

		public override void OnExecute()
		{
			var lastLineNumberQuery = new LastCostEstimateLineNumberClientRequest(LockScope);
			_clientEventBroker.PublishClientRequest(lastLineNumberQuery);

			var lastCostEstimateLinenumber = lastLineNumberQuery.LastLineNumber;
			// A value of zero or less means the estimate has no line to go to, so no dialog is
			// shown.
			if (lastCostEstimateLinenumber <= 0)
			{
				// If no valid line, then no-op.
				return;
			}

			// If valid line, then display dialog.
			var goToLineViewModel = new GoToLineViewModel(_clientEventBroker, SecurityProvider);
			// The dialog is bounded by the last line, e.g. 120 for an estimate whose last line is
			// 120.
			goToLineViewModel.Initialize(lastCostEstimateLinenumber);
			var dialogResult = _modalDialogProvider.ShowModal(goToLineViewModel);

			var lineNumberToGoTo = goToLineViewModel.LineNumberToGoTo;
			// dialogResult is a bool?, so a null result counts as a cancel just like false; a
			// missing or zero chosen line is also ignored.
			if (dialogResult != true || lineNumberToGoTo == null || lineNumberToGoTo < 1)
			{
				return;
			}

			// if after dialog closed where user selected line to go to, then send message to go line number
			var goToLineNumberMessage =
				new GoToLineNumberClientMessage(LockScope, lineNumberToGoTo.Value);
			// Carries the same LockScope as the query, so the jump targets the estimate that
			// supplied the bound.
			_clientEventBroker.PublishClientMessage(goToLineNumberMessage);
		}
	}
}
