/*
 * Copies and pastes take-off lines through the clipboard. Copy turns the given line view models
 * and their attributes into a TakeOffClipboardModel. It stores that model under the TakeOffLine
 * key in the format dictionary of a copy request that it first publishes, then passes the
 * dictionary to the clipboard manager. Paste and PasteCell each pick an injected paste strategy by
 * its format metadata and PasteData<TakeOffLineViewModel> type, and run it with the lock scope.
 * CanPasteCell uses the selected grid cells, which it gets by publishing a view request.
 * _currentClipboardItemId persists between Paste calls and is used to flag a repeated paste of the
 * same clipboard item.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Behaviours;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.Interfaces;

#nullable enable

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffs
{
    public class TakeOffClipboardContext : PasteCellClipboardContextBase<TakeOffLineViewModel, TakeOffClipboardModel>
    {
        /// <summary>
        /// Each strategy carries metadata with a format and a paste data type; Paste and PasteCell
        /// match on both, and the first match wins.
        /// </summary>
        private readonly IEnumerable<Meta<IPasteStrategy, IPasteMetadata>> _pasteStrategies;
        private readonly IClipboardManager _clipboardManager;
        private readonly IClientEventBroker _clientEventBroker;
        /// <summary>
        /// Id of the take-off clipboard item seen by the last Paste. It is null until one has been
        /// seen, so the first paste of any item is never recurring.
        /// </summary>
        private Guid? _currentClipboardItemId;

        public TakeOffClipboardContext(IEnumerable<Meta<IPasteStrategy, IPasteMetadata>> pasteStrategies, IClipboardManager clipboardManager, IClientEventBroker clientEventBroker)
            : base(clientEventBroker, clipboardManager)
        {
            _pasteStrategies = pasteStrategies;
            _clipboardManager = clipboardManager;
            _clientEventBroker = clientEventBroker;
        }

        public override void Copy(IEnumerable<TakeOffLineViewModel> source, Action? onCompleted = null)
        {
            var takeOffClipboardModel = new TakeOffClipboardModel();
            // An empty source still produces a model with no lines, and that model is still put on
            // the clipboard.
            takeOffClipboardModel.Lines.AddRange(source.Select(ToClipboardModel).ToArray());

            // The request is published before anything is added, so the take-off model goes into
            // the format dictionary the request holds after publishing, replacing any entry under
            // the same key.
            var request = new CopySelectedCellsToClipboardClientRequest(LockScope);
            _clientEventBroker.PublishClientRequest(request, true);

            var clipboardData = request.ClipboardFormats;
            // The key is the enum name, the same string IsRecurringPaste uses to read the model
            // back.
            clipboardData[ClipboardDataFormats.TakeOffLine.ToString()] = takeOffClipboardModel;
            _clipboardManager.SetClipboardData(clipboardData);

            onCompleted?.Invoke();
        }

        /// <summary>
        /// Attributes are copied in the enumeration order of the Attributes dictionary values, and
        /// Highlight is stored as a string through GetString.
        /// </summary>
        private static TakeOffLineClipboardModel ToClipboardModel(TakeOffLineViewModel i)
        {
            return new TakeOffLineClipboardModel
            {
                LineNumber = i.LineNumber,
                Comment = i.Comment,
                Formula = i.Formula,
                Define = i.Define,
                Unit = i.Unit,
                Attributes = i.Attributes.Values.Select(ToClipboardModel).ToArray(),
                IsBold = i.IsBold,
                IsUnderlined = i.IsUnderlined,
                IsItalics = i.IsItalics,
                Highlight = i.Highlight.GetString(),
            };
        }

        /// <summary>
        /// Only Id, Name and Value are carried to the clipboard.
        /// </summary>
        public static TakeOffLineAttributeClipboardModel ToClipboardModel(TakeOffLineAttributeViewModel source)
        {
            return new TakeOffLineAttributeClipboardModel
            {
                Id = source.Id,
                Name = source.Name,
                Value = source.Value
            };
        }

        public override bool CanPaste(PasteData<TakeOffLineViewModel> pasteData)
        {
            if (pasteData.Format == ClipboardDataFormats.None)
            {
                return false;
            }

            // A format value that combines TakeOffLine with other flags passes here through
            // HasFlag. Paste, however, looks up strategies by exact format equality.
            return pasteData.Format.HasFlag(ClipboardDataFormats.TakeOffLine) || pasteData.Format.IsCsvFormat();
        }

        public override void Paste(PasteData<TakeOffLineViewModel> pasteData)
        {
            if (pasteData.Format == ClipboardDataFormats.None)
            {
                throw new InvalidOperationException("Unknown clipboard data format.");
            }

            var strategyMeta = _pasteStrategies.FirstOrDefault(p =>
                p.Metadata.Format == pasteData.Format && p.Metadata.PasteDataType == typeof(PasteData<TakeOffLineViewModel>));

            // This runs before the null-strategy check, so the tracked clipboard id is updated
            // even when nothing gets pasted.
            pasteData.IsRecurringPaste = IsRecurringPaste();

            if (strategyMeta == null)
            {
                // Silently do nothing for now because this Paste method is called automatically when the user clicks in a cell, even if there's no data in the clipboard.
                // It would be confusing to inform the user the the current clipboard data could not be imported when they click in a CSI cell, for example.
                return;
            }

            strategyMeta.Value.Execute(LockScope, pasteData);
        }

        /// <summary>
        /// Pasting item A twice and then item B gives false, true, false. A clipboard without
        /// take-off data returns false and leaves the stored id as it was.
        /// </summary>
        private bool IsRecurringPaste()
        {
            var absoluteTakeOffFormat = ClipboardDataFormats.TakeOffLine;
            var clipboardContent = _clipboardManager.GetCurrentClipboardContents();
            var currentTakeOffData = clipboardContent.GetDataOfTypeEx<TakeOffClipboardModel>(absoluteTakeOffFormat.ToString());
            if (currentTakeOffData == null)
            {
                // Not an absolute take off.
                return false;
            }

            // The lifted Guid? comparison means a stored null never matches a real id.
            var isRecurringPaste = currentTakeOffData.Id == _currentClipboardItemId;
            _currentClipboardItemId = currentTakeOffData.Id;

            return isRecurringPaste;
        }

        public override bool CanPasteCell(PasteData<TakeOffLineViewModel> pasteData)
        {
            var clipboardContent = _clipboardManager.GetCurrentClipboardContents();
            // The clipboard contents are checked first, before the view is requested at all.
            if (!clipboardContent.GetCsvContent().IsDataValidForPasteCell())
            {
                return false;
            }

            var cells = GetSelectedCells();
            var cellFields = cells
                .Select(cell => cell?.FieldName)
                .WithoutNullElements()
                .ToArray();

            // The result is false when nothing is selected or when no selected cell has a field
            // name.
            if (cellFields.Length == 0)
            {
                return false;
            }

            // Editability is checked on the first selected cell that has a field name only.
            var cell = cells.First(c => c?.FieldName != null)!;
            if (cell.ColumnReadOnly || !cell.AllowEditing)
            {
                return false;
            }

            // Every named cell must share the first field, so a selection that spans two columns
            // is rejected.
            var targetField = cellFields[0];
            var isDifferent = cellFields.Any(cell => cell != targetField);
            if (isDifferent)
            {
                return false;
            }

            // This checks pasteData.Field rather than the selected cell's field. If any single
            // target reports that field read-only, the whole paste is rejected.
            var isReadOnly = pasteData.Targets.Any(csi => csi.IsFieldReadOnly(pasteData.Field!));
            if (isReadOnly)
            {
                return false;
            }

            // The field must equal a TakeOffLineFields name exactly, using case-sensitive string
            // equality.
            return Enum.GetNames(typeof(TakeOffLineFields))
                .Contains(pasteData.Field);
        }

        /// <summary>
        /// The result is empty when the view is not an IHaveAGrid or has no selection. Individual
        /// elements may still be null.
        /// </summary>
        private ICellInformation?[] GetSelectedCells()
        {
            var viewRequest = new GetViewClientRequest(LockScope);
            _clientEventBroker.PublishClientRequest(viewRequest, true);

            return viewRequest.View is IHaveAGrid viewAndHaveGrid
                ? viewAndHaveGrid.Grid.SelectedCellInformation == null
                    ? Array.Empty<ICellInformation>()
                    : viewAndHaveGrid.Grid.SelectedCellInformation?.ToArray()
                : Array.Empty<ICellInformation>();
        }

        public override void PasteCell(PasteData<TakeOffLineViewModel> pasteData)
        {
            // The method throws only when the format is None and the text is not blank. A None
            // format with blank text goes on to the strategy.
            if (pasteData.Format == ClipboardDataFormats.None && pasteData.ClipboardText.IsNotNullOrWhiteSpace())
            {
                throw new InvalidOperationException("Unknown clipboard data format.");
            }

            // The format on pasteData is ignored here, and the single-column multiple-row strategy
            // is always used. Unlike Paste, this method throws when no strategy is found and
            // leaves IsRecurringPaste unset.
            var strategyMeta = _pasteStrategies.FirstOrDefault(p =>
                p.Metadata.Format == ClipboardDataFormats.SingleColumnMultipleRow && p.Metadata.PasteDataType == typeof(PasteData<TakeOffLineViewModel>));

            if (strategyMeta == null)
            {
                throw new InvalidOperationException("Unable to resolve an appropriate process for pasting the current clipboard data.");
            }

            strategyMeta.Value.Execute(LockScope, pasteData);
        }
    }
}
