/*
 * Runs the create-comparison popup: PopulateData turns each direct cost schedule item into a row,
 * marked with the comparison it already belongs to, and Ok checks the name and the selection, then
 * sends a single AddComparisonWithItems request. A failure at any step is written to Errors and
 * leaves the popup open. Only a response with no error messages records the new id, marks the
 * popup completed and closes it with true. CanOk asks the provider each time it is read, so it
 * follows the name as typed.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;

namespace Calretec.ExpertEstimation.Client.ViewModels.CreateSubcontractorComparison
{
    /// <summary>
    /// Popup that creates a subcontractor comparison: a name that no other comparison has, and the
    /// direct cost schedule items to compare (those of no other comparison). OK sends both to the
    /// server in one call; the self-performed cost estimates are copied when the workflow option
    /// asks for it.
    /// </summary>
    public class CreateSubcontractorComparisonViewModel : PopupViewModel
    {
        private readonly ISubcontractorComparisonProvider _subcontractorComparisonProvider;
        private readonly IDirectCostScheduleProvider _directCostScheduleProvider;
        private readonly ISubcontractorComparisonCommandService _subcontractorComparisonCommandService;
        private readonly IUserSettingsProvider _userSettingsProvider;
        private string _newComparisonName = string.Empty;
        private string _errors = string.Empty;

        public CreateSubcontractorComparisonViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ISubcontractorComparisonProvider subcontractorComparisonProvider, IDirectCostScheduleProvider directCostScheduleProvider,
            ISubcontractorComparisonCommandService subcontractorComparisonCommandService, IUserSettingsProvider userSettingsProvider)
            : base(clientEventBroker, securityProvider)
        {
            _subcontractorComparisonProvider = subcontractorComparisonProvider;
            _directCostScheduleProvider = directCostScheduleProvider;
            _subcontractorComparisonCommandService = subcontractorComparisonCommandService;
            _userSettingsProvider = userSettingsProvider;
            DisplayName = "Create Subcontractor Comparison";
        }

        public BindableCollectionEx<CreateSubcontractorComparisonItemViewModel> SubcontractorItems { get; } =
            new BindableCollectionEx<CreateSubcontractorComparisonItemViewModel>();

        /// <summary>
        /// The id of the comparison the server created, once OK has succeeded.
        /// </summary>
        public Guid CreatedComparisonId { get; private set; }

        public string NewComparisonName
        {
            get => _newComparisonName;
            set
            {
                if (_newComparisonName == value)
                {
                    return;
                }

                _newComparisonName = value;
                NotifyOfPropertyChange(nameof(NewComparisonName));
                // CanOk depends on the name, so its change is raised too and the OK button
                // re-checks it.
                NotifyOfPropertyChange(nameof(CanOk));
            }
        }

        /// <summary>
        /// Why OK can't go ahead (empty when it can), or the server's refusal.
        /// </summary>
        public string Errors
        {
            get => _errors;
            private set
            {
                _errors = value;
                NotifyOfPropertyChange(nameof(Errors));
            }
        }

        /// <summary>
        /// Guid.Empty is passed as the comparison id; whether a name counts as free, blank ones
        /// included, is decided by the provider.
        /// </summary>
        public bool CanOk => _subcontractorComparisonProvider.IsNameAvailable(Guid.Empty, NewComparisonName);

        public override void PopulateData()
        {
            // Rows are sorted by LineNumber; an item for which TryGetComparisonByScheduleItemId
            // succeeds gets that comparison's name, which makes its row ineligible.
            var rows = _directCostScheduleProvider.Items
                .OrderBy(item => item.LineNumber)
                .Select(item => new CreateSubcontractorComparisonItemViewModel(item,
                    _subcontractorComparisonProvider.TryGetComparisonByScheduleItemId(item.Id, out var comparison) ? comparison.Name : null))
                .ToArray();
            SubcontractorItems.ReplaceWith(rows);
            IsReady = true;
        }

        public void Ok()
        {
            if (!CanOk)
            {
                // Only blank text gets the missing-name message; any other name that fails CanOk
                // is reported as existing, trimmed, so "  Roofing " reads "named 'Roofing' already
                // exists".
                Errors = string.IsNullOrWhiteSpace(NewComparisonName)
                    ? "A subcontractor comparison needs a name."
                    : $"A subcontractor comparison named '{NewComparisonName.Trim()}' already exists.";
                return;
            }

            // Selection is checked after the name, so with a bad name and nothing selected only
            // the name error shows.
            var selected = SubcontractorItems.Where(item => item.Selected).ToArray();
            if (selected.Length == 0)
            {
                Errors = "Select at least one item to compare.";
                return;
            }

            var options = _userSettingsProvider.GetSetting<OptionsModel>(settings => settings.Options);
            // Each selected row is sent as its id, "ItemNumber Description" trimmed (an empty item
            // number and "Walls" give "Walls"), its quantity, the model's estimated quantity and
            // false. The copy flag falls back to false when the options or their workflow options
            // are missing.
            var response = _subcontractorComparisonCommandService.AddComparisonWithItems(new AddComparisonWithItemsRequest
            {
                NewComparison = new SubcontractorComparisonDto(NewComparisonName.Trim()),
                NewItems = selected
                    .Select(item => new SubcontractorComparisonCreationItemDto(item.Id,
                        $"{item.ItemNumber} {item.Description}".Trim(), item.Quantity, item.Model.EstimatedQuantity, false))
                    .ToArray(),
                CopySelfPerformedCostEstimates = options?.WorkflowOptions?.CopySelfPerformedCostEstimateWhenCreatingSubcontractor ?? false
            });

            // Server messages are joined one per line into Errors, and the popup stays open for
            // another try.
            if (response.ErrorMessages.Any())
            {
                Errors = string.Join(Environment.NewLine, response.ErrorMessages.Select(message => message.ErrorMessage));
                return;
            }

            // A response without NewComparison still counts as success, leaving
            // CreatedComparisonId as Guid.Empty.
            CreatedComparisonId = response.NewComparison?.Id ?? Guid.Empty;
            CompletedSuccessfully = true;
            TryClose(true);
        }

        public void Cancel() => TryClose(false);
    }
}
