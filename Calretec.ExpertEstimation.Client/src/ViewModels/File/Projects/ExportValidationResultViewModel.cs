/*
 * Shows export validation messages as errors and warnings. It lets the export continue only when
 * there are no errors, and copies both lists as labelled text to the clipboard. ContinueExport and
 * Cancel close the popup with success or failure for the caller to read.
 */
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Helpers;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects;

using Resources = Calretec.ExpertEstimation.Client.Properties.Resources;

public sealed class ExportValidationResultViewModel : PopupViewModel
{
	public ExportValidationResultViewModel(
		IClientEventBroker clientEventBroker,
		ISecurityProvider securityProvider,
		IEnumerable<string> errors,
		IEnumerable<string> warnings)
		: base(clientEventBroker, securityProvider)
	{
		Errors = errors;
		Warnings = warnings;

		// Fixed at construction: a null or empty error list allows continuing; any error forbids
		// it.
		CanContinueExport = errors.IsNullOrEmpty();

		IsReady = true;
	}

	public IEnumerable<string> Errors { get; }
	public IEnumerable<string> Warnings { get; }
	public bool CanContinueExport { get; }

	public Caliburn.Micro.IResult ContinueExport()
	{
		CompletedSuccessfully = true;
		return Close.Screen(this);
	}

	public void Cancel() => TryClose(false);

	/// <summary>
	/// Each section is written only when it has entries. With errors ["A", "B"] and no warnings the
	/// text is "Errors:", "A", "B", each on its own line, followed by a line break.
	/// </summary>
	public void CopyToClipboard()
	{
		var clipboardText = new StringBuilder();

		if (Errors.Any())
		{
			clipboardText.AppendLine(FormattedErrors);
		}

		if (Warnings.Any())
		{
			clipboardText.AppendLine(FormattedWarnings);
		}

		// On failure the error alert replaces the success alert.
		if (!ClipboardHelper.SetClipboardTextWithRetry(clipboardText.ToString(), "CopyToClipboard"))
		{
			Alert.OfError(Resources.Error, "Failed to set clipboard text.");
			return;
		}

		Alert.OfSuccess("Export to Coins", "Validation messages copied to clipboard");
	}


	/// <summary>
	/// The header and each message are joined with the platform newline; no trailing newline is
	/// added here.
	/// </summary>
	private string FormattedErrors =>
		string.Join(System.Environment.NewLine, "Errors:", string.Join(System.Environment.NewLine, Errors));
	private string FormattedWarnings =>
		string.Join(System.Environment.NewLine, "Warnings:", string.Join(System.Environment.NewLine, Warnings));
}
