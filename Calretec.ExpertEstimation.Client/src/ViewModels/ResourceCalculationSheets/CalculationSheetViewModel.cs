/*
 * Loads a template's calculation sheet from the query service into line view models. It
 * recalculates them on the client after loading and after each accepted cell edit, and sends them
 * to the command service when the screen closes with changes. A finished cell edit is matched by
 * its column's field name to a ResourceCalculationSheetLineFields value. It is then passed to the
 * first update strategy whose metadata flags cover that field, with the new and old values, under
 * this screen's lock scope. _hasChanges records whether anything was edited since the last load or
 * successful save. The broker's requests for the operation handler, the lines and the properties
 * pane are answered from this screen's own state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Metadata;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.ResourceCalculationSheets;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheets.Calculations;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceCalculations;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.PropertiesPane;
using Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates.Query;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Resources.ResourceCalculationTemplates.CalculationSheet;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheets
{
    /// <summary>
    /// The calculation sheet of one resource calculation template (opened with the parameters
    /// templateId and templateName): its lines as the server holds them; edits of a line's
    /// description, value or formula go through the update strategies as undoable operations, and
    /// the changed sheet is sent to the server when the screen closes (the server calculates it).
    /// The properties pane shows the formula of the selected line.
    /// </summary>
    [Privilege(typeof(ViewResourceCalculationSheetPrivilege))]
    [ViewId(ViewIdReference.CalculationSheetViewModelViewId)]
    public class CalculationSheetViewModel : ViewModel, IHaveOperationHandler, ISupportPropertiesPane,
        IHandle<LinesClientRequest>,
        IHandle<GetLineItemsClientRequest<LineViewModel>>,
        IHandle<ShowPropertiesPaneClientRequest>
    {
        private readonly IResourceCalculationTemplatesQueryService _queryService;
        private readonly IResourceCalculationTemplateCommandService _commandService;
        private readonly IEnumerable<Meta<IUpdateStrategy, IUpdateMetadata>> _updateStrategies;
        private readonly IResourceCalculationSheetClientSideCalculator _calculator;
        private readonly IGlobalDefinesProvider _globalDefinesProvider;
        private LineViewModel _focusedLine;
        /// <summary>
        /// This is the id sent on save. It falls back to TemplateId when the server returns no
        /// sheet.
        /// </summary>
        private Guid _calculationSheetId;
        /// <summary>
        /// This holds the cell value captured when the editor opens. CellEditEnded compares it with
        /// the new value and passes it on as the old value.
        /// </summary>
        private object _lastBeginEditValue;
        /// <summary>
        /// Edits set this flag; loading and a successful save clear it; the close routine reads it.
        /// </summary>
        private bool _hasChanges;

        public CalculationSheetViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IResourceCalculationTemplatesQueryService queryService, IResourceCalculationTemplateCommandService commandService,
            IEnumerable<Meta<IUpdateStrategy, IUpdateMetadata>> updateStrategies,
            CalculationSheetPropertiesViewModel.Factory propertiesViewModelFactory,
            IResourceCalculationSheetClientSideCalculator calculator, IGlobalDefinesProvider globalDefinesProvider,
            Guid templateId, string templateName)
            : base(clientEventBroker, securityProvider)
        {
            _queryService = queryService;
            _commandService = commandService;
            // A null strategy list becomes empty, so a cell edit finds no strategy and shows a
            // warning instead of failing.
            _updateStrategies = updateStrategies ?? Enumerable.Empty<Meta<IUpdateStrategy, IUpdateMetadata>>();
            TemplateId = templateId;
            DisplayName = templateName + " Calculation Sheet";
            _calculator = calculator;
            // The calculator is bound to the template id here, before Calculate first runs.
            _calculator.SetId(templateId);
            _globalDefinesProvider = globalDefinesProvider;
            // The operation handler and the properties pane start with the constructor's
            // LockScope; SetLockScope below rebuilds the handler and passes the new scope to the
            // pane.
            OperationHandler = new OperationHandler(clientEventBroker, LockScope);
            SheetPropertiesViewModel = propertiesViewModelFactory?.Invoke(LockScope);
        }

        public Guid TemplateId { get; }

        public OperationHandler OperationHandler { get; private set; }

        public BindableCollectionEx<LineViewModel> Items { get; } = new BindableCollectionEx<LineViewModel>();

        public CalculationSheetPropertiesViewModel SheetPropertiesViewModel { get; }

        public IPropertiesPaneViewModel PropertiesViewModel => SheetPropertiesViewModel;

        public LineViewModel FocusedLine
        {
            get => _focusedLine;
            set
            {
                _focusedLine = value;
                NotifyOfPropertyChange();
                ClientEventBroker.PublishClientMessage(new SelectionChangedClientMessage<LineViewModel>(LockScope,
                    value == null ? Array.Empty<LineViewModel>() : new[] { value }, value)
                {
                    AllItems = Items
                });
            }
        }

        public override void SetLockScope(Guid lockScope)
        {
            base.SetLockScope(lockScope);
            // This builds a new handler for the new scope rather than changing the old one, so
            // requests answered after this get the new instance.
            OperationHandler = new OperationHandler(ClientEventBroker, lockScope);
            SheetPropertiesViewModel?.SetLockScope(lockScope);
        }

        public override IEnumerable<IResult> Initialize()
        {
            foreach (var result in base.Initialize())
            {
                yield return result;
            }

            PopulateData();
            IsReady = true;
        }

        public override void PopulateData()
        {
            // The server may return no sheet. Then the line list is empty and _calculationSheetId
            // falls back to TemplateId.
            var sheet = _queryService.GetCalculationSheet(new GetCalculationSheetRequest { TemplateId = TemplateId }).ResourceCalculationSheet;
            _calculationSheetId = sheet?.Id ?? TemplateId;
            // Lines are ordered by LineNumber, so grid rows follow the sheet's order whatever
            // order the server sends.
            Items.ReplaceWith((sheet?.Lines ?? new List<LineDto>())
                .OrderBy(l => l.LineNumber)
                .Select(l => new LineViewModel(l))
                .ToArray());
            // The flag is cleared before the first line is focused and the sheet is recalculated,
            // so a reload counts as unchanged.
            _hasChanges = false;
            FocusedLine = Items.FirstOrDefault();
            Calculate();
        }

        /// <summary>
        /// Works out the lines' formula results and totals on the client.
        /// </summary>
        private void Calculate()
        {
            _calculator.Calculate(this, _globalDefinesProvider.Defines.ToArray());
        }

        public void BeginningEdit(ShowingEditorEventArgs e)
        {
            // Even when the edit is cancelled, the current value is still recorded below.
            if (e.Row is not LineViewModel || IsReadOnly)
            {
                e.Cancel = true;
            }

            _lastBeginEditValue = e.Value;
        }

        public void CellEditEnded(EditorEventArgs e)
        {
            // Nothing happens if the value is unchanged, or if the column's field name isn't a
            // line field. For example, opening the editor on 5 and leaving it at 5 records no
            // operation and doesn't set _hasChanges.
            if (e.Row is not LineViewModel line || Equals(_lastBeginEditValue, e.Value)
                || !Enum.TryParse(e.Column.FieldName, out ResourceCalculationSheetLineFields field))
            {
                return;
            }

            // The FieldType check comes first and && stops early, so the cast only runs on this
            // enum's metadata. HasFlag lets one strategy cover several fields: one registered for
            // Description|Formula matches an edit of Formula. The first match in registration
            // order wins.
            var strategy = _updateStrategies.FirstOrDefault(s =>
                s.Metadata.FieldType == typeof(ResourceCalculationSheetLineFields) && ((ResourceCalculationSheetLineFields)s.Metadata.Field).HasFlag(field));
            if (strategy == null)
            {
                Alert.OfWarning(DisplayName, $"The field {field} can't be changed here.");
                return;
            }

            // The strategy gets one-element arrays: the line, the new value and the old value.
            // Then the sheet is flagged as changed, recalculated and announced as changed for this
            // scope.
            strategy.Value.Execute(LockScope, new object[] { line }, field, new[] { e.Value }, new[] { _lastBeginEditValue });
            _hasChanges = true;
            Calculate();
            ClientEventBroker.PublishClientMessage(new ResourceCalculationSheetChangedClientMessage(LockScope));
        }

        /// <summary>
        /// Sends the lines to the server; a rejected save is shown with the server's errors.
        /// </summary>
        public bool Save()
        {
            // Every line is sent, not only the ones that changed, each with its calculated Total.
            var response = _commandService.UpdateCalculationSheet(new UpdateCalculationSheetRequest
            {
                CalculationSheetId = _calculationSheetId,
                UpdatedCalculationSheet = new UpdateCalculationSheetDto
                {
                    Lines = Items.Select(l => new LineDto
                    {
                        Id = l.Id,
                        LineNumber = l.LineNumber,
                        Description = l.Description,
                        Value = l.Value,
                        Total = l.Total,
                        Formula = l.Formula
                    }).ToArray()
                }
            });

            // On failure _hasChanges stays true, and the server's error messages are joined with
            // ", " into one alert.
            if (!response.Success)
            {
                Alert.OfError(DisplayName, "The calculation sheet was not saved: " + string.Join(", ", response.ErrorMessages.Select(m => m.ErrorMessage)));
                return false;
            }

            _hasChanges = false;
            return true;
        }

        public override IEnumerable<IResult> GetCloseRoutine()
        {
            // Save's result isn't checked here: a rejected save shows its alert and the close
            // routine still continues.
            if (_hasChanges && !IsReadOnly)
            {
                Save();
            }

            return base.GetCloseRoutine();
        }

        public void Handle(OperationHandlerClientRequest message)
        {
            // Callers get whichever handler SetLockScope last built.
            message.OperationHandler = OperationHandler;
            message.IsHandled = true;
        }

        public void Handle(LinesClientRequest message)
        {
            // This hands out the same live collection as the generic lines request below.
            message.Items = Items;
            message.IsHandled = true;
        }

        public void Handle(GetLineItemsClientRequest<LineViewModel> message)
        {
            message.Items = Items;
            message.IsHandled = true;
        }

        public void Handle(ShowPropertiesPaneClientRequest message)
        {
            // The pane may be null when no factory was given, but the request is marked handled
            // either way.
            SheetPropertiesViewModel?.DisplayPropertiesPane();
            message.IsHandled = true;
        }
    }
}
