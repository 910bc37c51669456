/*
 * Holds the options for a Jobpac export and the dialog that collects them. Unlike the Expert
 * Project dialog, the options arrive already loaded and no "<None>" code set is added. Folders
 * from the options become a tree of resource-type category mapping items linked to their parents.
 * When an item changes, its direct children refresh. Export validates the chosen code set on the
 * server and either shows the messages and stays open, or marks success and closes.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Code;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects
{
	using Resources = Calretec.ExpertEstimation.Client.Properties.Resources;
	public class ExportToJobpacPopupViewModel : PopupViewModel
	{
		private readonly Guid _projectId;
		private readonly IProjectManagementCommandService _projectManagementCommandService;
		private readonly IModalDialogProvider _modalDialogProvider;
		private readonly BindableCollectionEx<ResourceTypeCategoryMappingItem> _typeCategoryMapping;

		private BindableCollection<EntitySelectionViewModel> _codeSets;
		private Guid? _selectedCodeSetId;

		public ExportToJobpacPopupViewModel(
			Guid projectId,
			IClientEventBroker clientEventBroker,
			IProjectManagementCommandService projectManagementCommandService,
			IModalDialogProvider modalDialogProvider,
			JobpacExportOptionsDto options,
			ISecurityProvider securityProvider)
			: base(clientEventBroker, securityProvider)
		{
			_projectId = projectId;
			_projectManagementCommandService = projectManagementCommandService;
			_modalDialogProvider = modalDialogProvider;
			_typeCategoryMapping = new BindableCollectionEx<ResourceTypeCategoryMappingItem>(true);

			DisplayName = "Export to Jobpac";

			Init(options);

			IsReady = true;
		}

		private void Init(JobpacExportOptionsDto options)
		{
			CodeSets = [.. options.CodeSets.Select(dto => new EntitySelectionViewModel(dto))];

			// Items are added first and parents resolved in a second pass through a dictionary by
			// id, so a parent listed after its child still links. A duplicate folder id would make
			// ToDictionary throw.
			TypeCategoryMapping.AddRange(options.Folders.Select(dto => new ResourceTypeCategoryMappingItem(dto.Id, dto.Name, dto.ParentId)));
			var mappingById = TypeCategoryMapping.ToDictionary(i => i.Id, i => i);
			TypeCategoryMapping.ForEach(i => i.UpdateParent(mappingById));

			// Defaults to the first code set; with none the selection stays null.
			if (CodeSets.Any())
				SelectedCodeSetId = CodeSets.First().Id;

			// The handler is attached after the list is filled, so building the tree raises no
			// refreshes.
			TypeCategoryMapping.ItemChanged += TypeCategoryMappingOnItemChanged;
		}

		private void TypeCategoryMappingOnItemChanged(object sender, NotifyCollectionItemChangeEventArgs<ResourceTypeCategoryMappingItem> e)
		{
			// Only items whose ParentId equals the changed item's Id are refreshed.
			_typeCategoryMapping.Where(i => i.ParentId == e.Item.Id).ForEach(i => i.Refresh());
		}

		public BindableCollectionEx<ResourceTypeCategoryMappingItem> TypeCategoryMapping => _typeCategoryMapping;

		public BindableCollection<EntitySelectionViewModel> CodeSets
		{
			get => _codeSets;
			private set
			{
				if (Equals(_codeSets, value))
					return;
				_codeSets = value;
				NotifyOfPropertyChange(() => CodeSets);
			}
		}

		public Guid? SelectedCodeSetId
		{
			get => _selectedCodeSetId;
			set
			{
				if (Equals(_selectedCodeSetId, value))
					return;
				_selectedCodeSetId = value;
				NotifyOfPropertyChange(() => SelectedCodeSetId);
			}
		}

		public bool CanExport => IsValid();

		/// <summary>
		/// The request wraps the code set in a JobpacExportValidationDto; no other option is
		/// validated.
		/// </summary>
		public IResult Export()
		{
			var jobpacValidationResponse =_projectManagementCommandService.ValidateProjectForExportToJobpac(
				new ValidateProjectForExportToJobpacRequest
				{
					ProjectId = _projectId,
					ValidationDto = new JobpacExportValidationDto
					{
						CodeSetId = SelectedCodeSetId
					}
				});

			if (jobpacValidationResponse.ValidationMessages.Any())
			{
				var validationResultVm = new ExportValidationResultViewModel(ClientEventBroker, SecurityProvider, jobpacValidationResponse.ValidationMessages, [])
				{
					DisplayName = Resources.ExportToJobpacDialogMessage
				};

				_modalDialogProvider.ShowModal(validationResultVm);

				// Stop.Now keeps the dialog open after the messages are shown.
				return Stop.Now();
			}
			
			CompletedSuccessfully = true;
			return Close.Screen(this);
		}

		/// <summary>
		/// Unlike the Expert Project factory, the caller must pass the already loaded export
		/// options.
		/// </summary>
		public delegate ExportToJobpacPopupViewModel Factory(Guid projectId, JobpacExportOptionsDto options);
	}
}
