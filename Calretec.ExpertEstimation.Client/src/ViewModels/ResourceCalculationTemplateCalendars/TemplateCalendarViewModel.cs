using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.Locking.Behaviours;
using Calretec.ExpertEstimation.Client.Providers.ResourceCalculationSheet;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheetPenaltyRates;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationTemplateCalendars.Calculators;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceCalculations.Calendars;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationTemplateCalendars
{
    /// <summary>
    /// The calendar of one resource calculation template (opened with the parameters templateId and
    /// templateName): one row per calendar line with its hours per penalty rate classification of
    /// the template's sheet (one column each, added by the view). The lines are copies of the
    /// provider's, edited under the calendar's lock; changed hours are sent to the server when the
    /// screen closes, and the server's recalculation comes back through the provider. Opened
    /// again for its template, the open screen is brought forward; read only (another screen or
    /// user holds the calendar's lock), its cells take no typed value.
    /// </summary>
    [ViewId(ViewIdReference.TemplateCalendarViewModelViewId)]
    public class TemplateCalendarViewModel : ViewModel, IHaveCalendarTemplatePenaltyRateClassifications, IMatchActivationContext,
        IHandle<GetLineItemsClientRequest<TemplateCalendarLineViewModel>>,
        IHandle<TemplateCalendarCalculationCompletedClientMessage>
    {
        private readonly IResourceCalculationTemplatesProvider _templatesProvider;
        private readonly IResourceCalculationTemplateCommandService _commandService;
        private readonly IViewModelLockBehaviour _viewModelLockBehaviour;
        private readonly ITemplateCalendarClientSideCalculator _calculator;
        private bool _isLocked;

        public TemplateCalendarViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IResourceCalculationTemplatesProvider templatesProvider, IResourceCalculationTemplateCommandService commandService,
            IViewModelLockBehaviour viewModelLockBehaviour, ITemplateCalendarClientSideCalculator calculator,
            Guid templateId, string templateName)
            : base(clientEventBroker, securityProvider)
        {
            _templatesProvider = templatesProvider;
            _commandService = commandService;
            _viewModelLockBehaviour = viewModelLockBehaviour;
            TemplateId = templateId;
            DisplayName = templateName + " Calendar";
            _calculator = calculator;
            _calculator.SetTemplateId(templateId);
        }

        public Guid TemplateId { get; }

        public bool MatchesActivationContext(IActivationContext activationContext) =>
            activationContext is TemplateCalendarActivationContext context && context.TemplateId == TemplateId;

        public BindableCollectionEx<TemplateCalendarLineViewModel> Items { get; } = new BindableCollectionEx<TemplateCalendarLineViewModel>();

        /// <summary>
        /// The classifications of the template's calculation sheet (keyed by the template id).
        /// </summary>
        public IEnumerable<IPenaltyRateClassificationViewModel> PenaltyRateClassifications =>
            _templatesProvider.GetPenaltyRateClassifications(TemplateId);

        public override IEnumerable<IResult> Initialize()
        {
            foreach (var result in base.Initialize())
            {
                yield return result;
            }

            LockRecordId = _templatesProvider.GetTemplateCalendarLockId(TemplateId);
            PopulateData();
            _viewModelLockBehaviour.Attach(this);
            _isLocked = !IsReadOnly && _viewModelLockBehaviour.Lock();
            if (!_isLocked)
            {
                IsReadOnly = true;
            }

            IsReady = true;
        }

        public override void PopulateData()
        {
            Items.ReplaceWith(_templatesProvider.GetTemplateCalendarLines(TemplateId)
                .OrderBy(l => l.LineNumber)
                .Select(l => new TemplateCalendarLineViewModel(ToDto(l)))
                .ToArray());
            CalculateTotals();
        }

        /// <summary>
        /// Works out the lines' totals from their hours (the view calls it when a cell is edited).
        /// </summary>
        public void CalculateTotals()
        {
            _calculator.Calculate(this);
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            if (view is IHavePenaltyRateClassificationColumns columns)
            {
                foreach (var classification in PenaltyRateClassifications)
                {
                    columns.AddPenaltyRateClassificationColumn(classification);
                }
            }
        }

        /// <summary>
        /// Whether any line's hours differ from the provider's (the server's) lines.
        /// </summary>
        public bool HasChanges
        {
            get
            {
                var saved = _templatesProvider.GetTemplateCalendarLines(TemplateId).ToDictionary(l => l.Id);
                return Items.Any(line => !saved.TryGetValue(line.Id, out var savedLine)
                                         || line.PenaltyRateClassifications.Any(c =>
                                             !savedLine.PenaltyRateClassifications.TryGetValue(c.Key, out var savedValue)
                                             || savedValue.Value != c.Value.Value));
            }
        }

        /// <summary>
        /// Sends the lines to the server; a rejected save is shown with the server's errors.
        /// </summary>
        public bool Save()
        {
            var response = _commandService.UpdateTemplateCalendar(new UpdateTemplateCalendarRequest
            {
                TemplateId = TemplateId,
                UpdatedTemplateCalendar = new UpdateTemplateCalendarRequestDto { Lines = Items.Select(ToDto).ToArray() }
            });

            if (!response.Success)
            {
                Alert.OfError(DisplayName, "The calendar was not saved: " + string.Join(", ", response.ErrorMessages.Select(m => m.ErrorMessage)));
                return false;
            }

            ClientEventBroker.PublishClientMessage(new TemplateCalendarChangedClientMessage(LockScope));
            return true;
        }

        public override IEnumerable<IResult> GetCloseRoutine()
        {
            if (_isLocked)
            {
                if (HasChanges)
                {
                    Save();
                }

                _viewModelLockBehaviour.UnlockFromClose();
                _isLocked = false;
            }

            return base.GetCloseRoutine();
        }

        public void Handle(GetLineItemsClientRequest<TemplateCalendarLineViewModel> message)
        {
            message.Items = Items;
            message.IsHandled = true;
        }

        /// <summary>
        /// The server recalculated the calendar: totals of lines the user has not changed are
        /// taken over, then worked out again from the hours (the server answers with stored lines).
        /// </summary>
        public void Handle(TemplateCalendarCalculationCompletedClientMessage message)
        {
            if (message.TemplateId != TemplateId)
            {
                return;
            }

            var saved = _templatesProvider.GetTemplateCalendarLines(TemplateId).ToDictionary(l => l.Id);
            foreach (var line in Items)
            {
                if (saved.TryGetValue(line.Id, out var savedLine))
                {
                    line.Total = savedLine.Total;
                    line.EquivalentOrdinaryHours = savedLine.EquivalentOrdinaryHours;
                }
            }

            CalculateTotals();
        }

        private static TemplateCalendarLineRequestDto ToDto(TemplateCalendarLineViewModel line)
        {
            return new TemplateCalendarLineRequestDto
            {
                Id = line.Id,
                LineNumber = line.LineNumber,
                Total = line.Total,
                EquivalentOrdinaryHours = line.EquivalentOrdinaryHours,
                PenaltyRateClassifications = line.PenaltyRateClassifications.Values
                    .Select(c => new TemplateCalendarLinePenaltyRateClassificationRequestDto { Id = c.Id, Name = c.Name, Value = c.Value })
                    .ToList()
            };
        }
    }
}
