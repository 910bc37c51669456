/*
 * Pastes clipboard text with several columns and rows as new codes. The text is parsed as CSV, and
 * the user maps its columns to code fields in a modal dialog. Each row becomes a CodeDto built by
 * a special-paste builder. Conflicts are then resolved, an operation handler is requested and the
 * built operation runs unless it is Stop. Cancelling the dialog, an invalid model or a failed
 * conflict resolution each end the paste without changes.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.Operations;
using Calretec.ExpertEstimation.Client.ViewModels.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Codes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.CopyPasteStrategies
{
	[PasteStrategy(ClipboardDataFormats.MultipleColumnMultipleRow)]
	public class PasteMultipleColumnMultipleRow(
		IClientEventBroker clientEventBroker,
		IModalDialogProvider modalDialogProvider,
		PasteCodeOperation.Factory pasteFactory,
		ICodeConflictResolutionProcessor codeConflictResolutionProcessor,
		MulticolumnPasteModel.Factory multiColumnPasteModelFactory)
		: PasteStrategy<PasteData<CodeViewModel>>, IHavePasteContextDescription
	{
		public string ContextDescription { get; set; }

		public override void Paste(Guid lockScope, PasteData<CodeViewModel> pasteData)
		{
			// The strategy only accepts input where every row has the same cell count and that
			// count is more than one; anything else throws instead of pasting.
			var parsingResponse = CsvParsing.ParseCsv(pasteData.ClipboardText, pasteData.Format);
			if (!parsingResponse.HasRowsWithConsistentMultipleCellCount)
			{
				throw new InvalidOperationException("Clipboard data does not match paste definition.");
			}

			var model = multiColumnPasteModelFactory();
			// A null dialog result counts as cancel, just like false.
			if (!(ShowPasteModal(model, parsingResponse, out var continueWithPaste) ?? false))
			{
				return;
			}

			// continueWithPaste is true only if the dialog invoked its continue callback, so
			// closing the dialog with a positive result is not enough on its own.
			if (!model.IsValid || !continueWithPaste)
			{
				return;
			}

			// The last target is the anchor; with no targets it is null and the parent stays
			// Guid.Empty.
			var anchorCode = pasteData.Targets.LastOrDefault();

			// For the very first item pasted, the parent is the anchor's parent (regardless of the anchor's type)
			var parentCodeId = Guid.Empty;
			var siblingRequest = new GetParentIdClientRequest(lockScope);
			clientEventBroker.PublishClientRequest(siblingRequest);
			// The Id read after publishing is used as the sort order and is passed to both the
			// builder and the conflict resolver, so the two work from the same value.
			var sortOrder = siblingRequest.Id;
			if (anchorCode != null)
			{
				parentCodeId = anchorCode.ParentId;
			}

			// 2) create operation
			var requestBuilder = new CodeSpecialPasteOperationBuilder(sortOrder, parentCodeId, pasteFactory);
			var codeDtos = BuildCodeDtos(model, requestBuilder);

			// 3) Resolve conflicts if any
			if (!codeConflictResolutionProcessor.ResolveAnyConflicts(codeDtos, sortOrder, parentCodeId))
			{
				// Returning here means no operation is built and no handler is requested.
				return;
			}

			// 4) get ability to run the operation
			var operationHandlerRequest = new OperationHandlerClientRequest(lockScope);
			// The handler is fetched only once the paste is sure to go ahead.
			clientEventBroker.PublishClientRequest(operationHandlerRequest);

			// 5) build operation
			var operation = requestBuilder.GetOperation(lockScope, codeDtos);

			// 6) execute operation
			if (operation != ReversibleOperationBase.Stop)
			{
				// Stop is the sentinel for "nothing to do" and is never handed to the handler.
				operationHandlerRequest.OperationHandler.Execute(operation);
			}
		}

		/// <summary>
		/// Produces one DTO per model row, in row order.
		/// </summary>
		private static List<CodeDto> BuildCodeDtos(MulticolumnPasteModel model,
			CodeSpecialPasteOperationBuilder requestBuilder)
		{
			var codeDtos = new List<CodeDto>();

			for (var rowIndex = 0; rowIndex < model.Rows.Count; rowIndex++)
			{
				codeDtos.Add(GenerateCodeDto(model, rowIndex, requestBuilder));
			}

			return codeDtos;
		}

		private static CodeDto GenerateCodeDto(
			MulticolumnPasteModel model,
			int rowIndex,
			CodeSpecialPasteOperationBuilder requestBuilder)
		{
			// Columns mapped to None are dropped. For columns Name, None and Quantity, a row
			// yields two pairs. Enum.Parse throws if a FieldName is not a CodeFields name, and
			// each kept column must have a cell at rowIndex.
			var inputs = model.Columns
				.Where(c => ((CodeFields)Enum.Parse(typeof(CodeFields), c.FieldName)) != CodeFields.None)
				.Select(column => new KeyValuePair<CodeFields, object>(
					(CodeFields)Enum.Parse(typeof(CodeFields), column.FieldName), column.Cells[rowIndex].Data))
				.ToArray();

			return requestBuilder.GenerateCodeDto(inputs);
		}

		private bool? ShowPasteModal(MulticolumnPasteModel model, CsvParsingResponse parsedCsvData,
			out bool continueWithPaste)
		{
			// A local is captured because C# lambdas cannot assign an out parameter directly; it
			// is copied out after the modal closes.
			var internalContinueWithPaste = false;
			var result = modalDialogProvider.ShowModal<PasteDataColumnAssignmentViewModel>(
				v => v.RefreshData(model, typeof(CodeFields), parsedCsvData.ParsedCellsByRow, typeof(CodeViewModel),
					ContextDescription, () => internalContinueWithPaste = true));
			continueWithPaste = internalContinueWithPaste;
			return result;
		}
	}
}
