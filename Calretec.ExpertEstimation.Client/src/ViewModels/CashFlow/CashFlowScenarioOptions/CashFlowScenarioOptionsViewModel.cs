/*
 * Edits the options of one cash flow scenario across several pages and writes them back to the
 * server in one call. Initialize fetches all scenarios, picks this one by id, copies its options
 * into a model that every page refreshes from, and subscribes the pages to the event broker;
 * OnDeactivate unsubscribes them. Save talks to the pages only through client requests tagged with
 * this screen's lock scope: first it asks whether they are valid, then it asks for their data, so
 * the pages' scope must match the screen's. Save only has loaded options to work on after
 * Initialize has succeeded, which CanSave reflects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Metadata;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Models.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CashFlow.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CashFlow.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Cashflow;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions
{
    /// <summary>
    /// The options screen of one cash flow scenario (opened by ViewScenarioOptionsAction with the
    /// scenario as parameter "scenario"). It loads the scenario's options from the server, hands them
    /// to its pages, and on save collects each loaded page's part over the loaded options and sends
    /// them to the server.
    /// </summary>
    public class CashFlowScenarioOptionsViewModel : PopupViewModel,
        IHavePages<CashFlowScenarioOptionsSection, IAmACashFlowScenarioOptionsViewModel>
    {
        private readonly ICashFlowQueryService _cashFlowQueryService;
        private readonly ICashFlowCommandService _cashFlowCommandService;
        private readonly CashFlowScenarioModel _scenario;
        /// <summary>
        /// Pages by section; every lookup, selection change and lock scope update goes through this
        /// dictionary.
        /// </summary>
        private readonly IDictionary<CashFlowScenarioOptionsSection, IAmACashFlowScenarioOptionsViewModel> _pages;
        /// <summary>
        /// The options as last read from the server. Save uses them as the base that each loaded
        /// page's part overwrites; they stay null when loading fails, which keeps CanSave false.
        /// </summary>
        private CashFlowScenarioOptionsDto _loadedOptions;
        private CashFlowScenarioOptionsSection _selection;

        public CashFlowScenarioOptionsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ICashFlowQueryService cashFlowQueryService, ICashFlowCommandService cashFlowCommandService,
            IEnumerable<Meta<IAmACashFlowScenarioOptionsViewModel, IAmCashFlowScenarioOptionsViewModelMetadata>> pages,
            CashFlowScenarioModel scenario)
            : base(clientEventBroker, securityProvider)
        {
            _cashFlowQueryService = cashFlowQueryService;
            _cashFlowCommandService = cashFlowCommandService;
            _scenario = scenario;
            // Pages are keyed by their metadata section; two pages that declare the same section
            // make ToDictionary throw.
            _pages = pages.OrderBy(p => p.Metadata.Section).ToDictionary(p => p.Metadata.Section, p => p.Value);
            // The pages answer the save requests of this screen's scope (a screen keeps the scope it
            // is made with).
            foreach (var page in _pages.Values)
            {
                page.SetLockScope(LockScope);
            }

            // With no pages, Selection is the enum's default value, and SelectedViewModel and
            // HeaderText are null.
            _selection = _pages.Keys.FirstOrDefault();
            DisplayName = $"Cash Flow Scenario Options - {scenario.Name}";
        }

        public IEnumerable<CashFlowScenarioOptionsSection> Sections => _pages.Keys;

        public CashFlowScenarioOptionsSection Selection
        {
            get => _selection;
            set
            {
                if (Equals(_selection, value)) return;
                _selection = value;
                NotifyOfPropertyChange();
                // SelectedViewModel and HeaderText both derive from the selection, so they are
                // announced along with it.
                NotifyOfPropertyChange(nameof(SelectedViewModel));
                NotifyOfPropertyChange(nameof(HeaderText));
            }
        }

        /// <summary>
        /// A selection that has no page yields null rather than throwing.
        /// </summary>
        public IAmACashFlowScenarioOptionsViewModel SelectedViewModel =>
            _pages.TryGetValue(_selection, out var page) ? page : null;

        public string HeaderText => SelectedViewModel?.HeaderText;

        public override void SetLockScope(Guid lockScope)
        {
            base.SetLockScope(lockScope);
            // The pages answer the save requests of this screen's scope.
            foreach (var page in _pages.Values)
            {
                page.SetLockScope(lockScope);
            }
        }

        public override IEnumerable<IResult> Initialize()
        {
            // The scenario passed in supplies only the id and the name; the options are read fresh
            // from the full list the server returns.
            var response = _cashFlowQueryService.GetAllScenarios(new GetAllCashFlowScenariosRequest());
            if (!response.Success)
            {
                Alert.OfError(DisplayName, string.Join(Environment.NewLine, response.ErrorMessages.Select(m => m.ToString())));
                // On either failure IsReady is not set here and _loadedOptions stays unset, so
                // CanSave remains false.
                yield break;
            }

            var scenario = response.CashFlowScenarios.FirstOrDefault(s => s.Id == _scenario.Id);
            if (scenario == null)
            {
                Alert.OfError(DisplayName, $"The cash flow scenario '{_scenario.Name}' no longer exists.");
                yield break;
            }

            _loadedOptions = scenario.ScenarioOptions;
            // ToList gives the pages their own lists, so adding or removing entries on a page
            // leaves the loaded options' lists as they were. Income entries are also copied field
            // by field into new models. ProgressClaimDates, AdvancedDeferredCosts and
            // AdvancedDeferredIncome must be non-null, because ToList and Select throw on null.
            var options = new CashFlowScenarioOptionsModel
            {
                IncomeDelay = _loadedOptions.IncomeDelay,
                ProgressClaimFrequency = _loadedOptions.ProgressClaimFrequency,
                ProgressClaimDates = _loadedOptions.ProgressClaimDates.ToList(),
                AdvancedDeferredCosts = _loadedOptions.AdvancedDeferredCosts.ToList(),
                AdvancedDeferredIncomeProcessingMethod = _loadedOptions.AdvancedDeferredIncomeProcessingMethod,
                AdvancedDeferredIncome = _loadedOptions.AdvancedDeferredIncome.Select(adi => new AdvancedDeferredIncomeItemModel
                {
                    Id = adi.Id,
                    Date = adi.Date,
                    Description = adi.Description,
                    Value = adi.Value,
                    CalculationMethod = adi.CalculationMethod,
                    PercentageOfContractValue = adi.PercentageOfContractValue
                }).ToList()
            };

            foreach (var page in _pages.Values)
            {
                // Subscribing before RefreshData lets each page receive this scope's requests;
                // OnDeactivate reverses this for every page.
                ClientEventBroker.Subscribe(page);
                page.RefreshData(options);
            }

            IsReady = true;
        }

        public bool CanSave => IsReady && _loadedOptions != null;

        /// <summary>
        /// Saves when every page is valid: the parts of the loaded pages replace those of the
        /// loaded options, and the whole options go to the server.
        /// </summary>
        public void Save()
        {
            var canSave = new CanSaveClientRequest(LockScope);
            // The pages of this scope answer the request. When it comes back with CanSave false,
            // its validation results are shown and nothing is sent.
            ClientEventBroker.PublishClientRequest(canSave, false);
            if (!canSave.CanSave)
            {
                Alert.OfError(DisplayName, canSave.ValidationResults);
                return;
            }

            var dataToSave = new CashFlowScenarioOptionsDataToSaveClientRequest(LockScope);
            ClientEventBroker.PublishClientRequest(dataToSave, false);

            var options = _loadedOptions;
            // A section is overwritten only when its page reports it loaded, so the other sections
            // keep the values read in Initialize.
            if (dataToSave.IncomeOptionsLoaded)
            {
                options.IncomeDelay = dataToSave.Data.IncomeDelay;
                options.ProgressClaimFrequency = dataToSave.Data.ProgressClaimFrequency;
                options.ProgressClaimDates = dataToSave.Data.ProgressClaimDates;
            }

            if (dataToSave.AdvancedDeferredCostsOptionsLoaded)
            {
                options.AdvancedDeferredCosts = dataToSave.Data.AdvancedDeferredCosts;
            }

            if (dataToSave.AdvancedDeferredIncomeOptionsLoaded)
            {
                options.AdvancedDeferredIncomeProcessingMethod = dataToSave.Data.AdvancedDeferredIncomeProcessingMethod;
                options.AdvancedDeferredIncome = dataToSave.Data.AdvancedDeferredIncome;
            }

            // No page supplies EscalationOptions here, so it goes back to the server as it was
            // loaded.
            var response = _cashFlowCommandService.UpdateScenarioOptions(new UpdateScenarioOptionsRequest
            {
                CashFlowId = _scenario.Id,
                CashFlowScenarioOptionsDto = options
            });
            if (!response.Success)
            {
                // On failure the error is shown and the screen stays open, so Save can be called
                // again.
                Alert.OfError(DisplayName, string.Join(Environment.NewLine, response.ErrorMessages.Select(m => m.ToString())));
                return;
            }

            // Other screens are told of the change; a missing EscalationOptions counts as
            // escalation disabled.
            ClientEventBroker.PublishClientMessage(new CashFlowScenarioOptionsUpdatedClientMessage(_scenario.IsActive,
                options.EscalationOptions?.IsEscalationEnabled ?? false));
            TryClose(true);
        }

        protected override void OnDeactivate(bool close)
        {
            foreach (var page in _pages.Values)
            {
                // Pairs with the Subscribe calls in Initialize, so the pages of a deactivated
                // screen stop receiving broker traffic.
                ClientEventBroker.UnSubscribe(page);
            }

            base.OnDeactivate(close);
        }
    }
}
