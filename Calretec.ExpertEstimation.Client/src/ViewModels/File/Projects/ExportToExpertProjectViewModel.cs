/*
 * Holds the options for an Expert Project export and the dialog that collects them. The
 * constructor fetches the project's export options from the service and fills code sets, resource
 * types and defaults before the dialog is shown. Export asks the server to validate the chosen
 * code set. On messages it shows them in ExportValidationResultViewModel and keeps the dialog
 * open; otherwise it marks success and closes. The calling strategy reads the selected values
 * after the modal returns.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Code;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects
{
	using Resources = Calretec.ExpertEstimation.Client.Properties.Resources;
	public class ExportToExpertProjectViewModel : PopupViewModel
	{
		/// <summary>
		/// The options request runs here, so creating the view model through Factory waits for the
		/// server; IsReady is set only after Init has filled every list.
		/// </summary>
		public ExportToExpertProjectViewModel(
			Guid projectId,
			IClientEventBroker clientEventBroker,
			IProjectManagementCommandService projectManagementCommandService,
			IModalDialogProvider modalDialogProvider,
			ISecurityProvider securityProvider)
			: base(clientEventBroker, securityProvider)
		{
			_projectId = projectId;
			_projectManagementCommandService = projectManagementCommandService;
			_modalDialogProvider = modalDialogProvider;

			DisplayName = "Export to Expert Project";

			var projectDto = _projectManagementCommandService.GetExpertProjectExportOptions(
				new GetExpertProjectExportOptionsRequest { Id = _projectId });

			Init(projectDto);

			IsReady = true;
		}

		private void Init(ExpertProjectExportOptionsResponse options)
		{
			// Every ResourceType value except Group is offered as a target for converting other
			// resources.
			var resourceTypes = Enum.GetValues(typeof(ResourceType)).Cast<ResourceType>()
				.Except([ResourceType.Group, ResourceType.Group]);
			CodeSets = [.. options.CodeSets.Select(dto => new EntitySelectionViewModel(dto))];
			ResourceTypes =
		[.. resourceTypes.Select(rt => new EnumerationMember { Description = rt.ToDescription(), Value = rt })];
			// The default is picked before the "<None>" entry is inserted, so it is the first real
			// code set; with no code sets it stays null.
			if (CodeSets.Any())
				SelectedCodeSetId = CodeSets.First().Id;
			// The cash-flow scenario is not chosen from a list; it is preset to the project's
			// active scenario and sent as is.
			SelectedCashFlowScenarioId = options.ActiveScenarioId;
			SelectedCashFlowScenarioName = options.ActiveScenarioName;
			ConvertOtherResourcesToType = ResourceType.Other;
			var emptyEntitySelectionViewModel = new EntitySelectionViewModel(null, "<None>");
			// The "<None>" entry with a null id goes to the top after the default is set. For code
			// sets [A, B] the list becomes [<None>, A, B] with A selected.
			CodeSets.Insert(0, emptyEntitySelectionViewModel);
		}

		public BindableCollection<EntitySelectionViewModel> CodeSets
		{
			get => _codeSets;
			private set
			{
				// Each setter returns early on an equal value so bindings get no redundant change
				// notifications.
				if (Equals(_codeSets, value)) return;
				_codeSets = value;
				NotifyOfPropertyChange(() => CodeSets);
			}
		}

		public BindableCollection<EnumerationMember> ResourceTypes
		{
			get => _resourceTypes;
			private set
			{
				if (Equals(_resourceTypes, value)) return;
				_resourceTypes = value;
				NotifyOfPropertyChange(() => ResourceTypes);
			}
		}

		public Guid? SelectedCodeSetId
		{
			get => _selectedCodeSetId;
			set
			{
				if (Equals(_selectedCodeSetId, value)) return;
				_selectedCodeSetId = value;
				NotifyOfPropertyChange(() => SelectedCodeSetId);
			}
		}

		public Guid? SelectedCashFlowScenarioId
		{
			get => _selectedCashFlowScenarioId;
			set
			{
				if (Equals(_selectedCashFlowScenarioId, value)) return;
				_selectedCashFlowScenarioId = value;
				NotifyOfPropertyChange(() => SelectedCashFlowScenarioId);
			}
		}

		public string SelectedCashFlowScenarioName
		{
			get => _selectedCashFlowScenarioName;
			set
			{
				if (Equals(_selectedCashFlowScenarioName, value)) return;
				_selectedCashFlowScenarioName = value;
				NotifyOfPropertyChange(() => SelectedCashFlowScenarioName);
			}
		}

		/// <summary>
		/// IncludeGstInSellingRates is also notified because its getter depends on this flag.
		/// </summary>
		public bool ApplyGst
		{
			get => _applyGst;
			set
			{
				if (Equals(_applyGst, value)) return;
				_applyGst = value;
				NotifyOfPropertyChange(() => IncludeGstInSellingRates);
				NotifyOfPropertyChange(() => ApplyGst);
			}
		}

		public bool IncludeGstInSellingRates
		{
			// The stored flag is ANDed with ApplyGst. If the stored flag is true and ApplyGst is
			// false, this reads false; turning ApplyGst back on reads true again without
			// re-ticking. The setter compares only the stored field.
			get => _includeGstInSellingRates && ApplyGst;
			set
			{
				if (Equals(_includeGstInSellingRates, value)) return;
				_includeGstInSellingRates = value;
				NotifyOfPropertyChange(() => IncludeGstInSellingRates);
			}
		}

		public ResourceType ConvertOtherResourcesToType
		{
			get => _convertOtherResourcesToType;
			set
			{
				if (Equals(_convertOtherResourcesToType, value)) return;
				_convertOtherResourcesToType = value;
				NotifyOfPropertyChange(() => ConvertOtherResourcesToType);
			}
		}

		/// <summary>
		/// Guard for Export by Caliburn naming convention, taken from the base class validation.
		/// </summary>
		public bool CanExport => IsValid();

		/// <summary>
		/// Only the project and code set are validated here; GST and resource-type options are not
		/// sent until the strategy builds its export request.
		/// </summary>
		public IResult Export()
		{
			var jobpacDetails = _projectManagementCommandService.ValidateProjectForExportToExpertProject(
				new ValidateProjectForExportToExpertProjectRequest
				{
					ProjectId = _projectId,
					CodeSetId = SelectedCodeSetId
				}
			);
			if (jobpacDetails.ValidationMessages.Any())
			{
				// An empty warnings list is passed and any message counts as an error, so the
				// result dialog never offers to continue.
				var validationResultVm = new ExportValidationResultViewModel(ClientEventBroker, SecurityProvider, jobpacDetails.ValidationMessages, [])
				{
					DisplayName = Resources.ExportToExpertProjectDialogMessage
				};

				_modalDialogProvider.ShowModal(validationResultVm);

				// Stop.Now leaves this dialog open so the user can change the code set and try
				// again.
				return Stop.Now();
			}
			CompletedSuccessfully = true;
			return Close.Screen(this);
		}

		/// <summary>
		/// Closing with false is what the strategy's ShowModal check treats as cancel.
		/// </summary>
		public void Cancel() => TryClose(false);

		private BindableCollection<EntitySelectionViewModel> _codeSets;
		private BindableCollection<EnumerationMember> _resourceTypes;
		private Guid? _selectedCodeSetId;
		private Guid? _selectedCashFlowScenarioId;
		private string _selectedCashFlowScenarioName;
		private bool _applyGst;
		private readonly Guid _projectId;
		private readonly IProjectManagementCommandService _projectManagementCommandService;
		private readonly IModalDialogProvider _modalDialogProvider;
		private bool _includeGstInSellingRates;
		private ResourceType _convertOtherResourcesToType;

		/// <summary>
		/// The caller supplies only the project id; the other constructor arguments come from the
		/// factory's registration.
		/// </summary>
		public delegate ExportToExpertProjectViewModel Factory(Guid projectId);
	}
}
