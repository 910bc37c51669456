using Caliburn.Micro;
using DevExpress.Data.Filtering;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Features.Search.ResourceSearch.Strategies;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.Models;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects;
using Calretec.ExpertEstimation.Client.Views.ResourceSearch;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.ResourceSearch;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceSearch;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.ResourceSearch;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using EnumExtensions = Calretec.ExpertEstimation.Enums.EnumExtensions;
using ClientResources = Calretec.ExpertEstimation.Client.Properties.Resources;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceSearch
{
	/// <summary>
	/// Search popup view model. It reacts to folder selection changes and to external search
	/// triggers published on the client event broker.
	/// </summary>
	[DoNotInjectUnusedProperties]
	public class ResourceSearchViewModel
		: PopupViewModel,
		IHandle<SelectionChangedClientMessage<ResourceSearchFolderViewModel>>,
		IHandle<TriggerResourceSearchClientMessage>
	{
		/// <summary>
		/// The caller supplies only the initial search term, and the container resolves the
		/// remaining constructor arguments.
		/// </summary>
		public delegate ResourceSearchViewModel Factory(string initialSearchTerm);

		private readonly IUserSettingsProvider _userSettingsProvider;
		private readonly IResourceProvider _resourceProvider;
		private readonly IProjectsProvider _projectsProvider;

		private readonly ResourceSearchFieldSelectionViewModel.Factory _searchFieldSelectionFactory;
		private readonly CriteriaFactory<ResourceSearchFolderViewModel> _criteriaFactory;
		private readonly ResourceSearchFolderViewModel.Factory _folderViewModelFactory;
		private readonly ResourceSearchItemViewModel.Factory _resourceSearchItemViewModelFactory;
		private readonly IEnumerable<IResourceSearchStrategy> _searchStrategies;

		private ResourceSearchItemViewModel _selectedResource;
		private ResourceSearchFolderViewModel _selectedCategory;

		private ResourceSearchItemViewModel[] _allResources;
		private ResourceSearchFolderViewModel[] _allCategories;

		/// <summary>
		/// Collection of selected fields from available options (Fields property).
		/// </summary>
		private readonly List<IResourceSearchField> _selectedSearchFields;
		private ResourceSearchMode _mode;
		private ResourceSearchScope _scope;
		private CaseSensitivity _sensitivity;
		private IEnumerable<ResourceSearchItemViewModel> _selectedItems;
		private string _searchTerm = string.Empty;

		public ResourceSearchViewModel(
			IUserSettingsProvider userSettingsProvider,
			IResourceProvider resourceProvider,
			ResourceSearchFieldSelectionViewModel.Factory searchFieldSelectionFactory,
			CriteriaFactory<ResourceSearchFolderViewModel> criteriaFactory,
			ResourceSearchItemViewModel.Factory resourceSearchItemViewModelFactory,
			ResourceSearchFolderViewModel.Factory folderViewModelFactory,
			IEnumerable<IResourceSearchStrategy> searchStrategies,
			IClientEventBroker clientEventBroker,
			ISecurityProvider securityProvider,
			IProjectsProvider projectsProvider, 
			ICurrentProject currentProject,
			string initialSearchTerm)
			: base(clientEventBroker, securityProvider)
		{
			_userSettingsProvider = userSettingsProvider;
			_resourceProvider = resourceProvider;

			_searchFieldSelectionFactory = searchFieldSelectionFactory;
			_criteriaFactory = criteriaFactory;
			_folderViewModelFactory = folderViewModelFactory;
			_resourceSearchItemViewModelFactory = resourceSearchItemViewModelFactory;
			_searchStrategies = searchStrategies;
			_projectsProvider = projectsProvider;
			// Guid.Empty when the current project has no id. Such a project gets no project node.
			CurrentProjectId = currentProject.Id ?? Guid.Empty;

			Resources = new BindableCollectionEx<ResourceSearchItemViewModel>(true);
			CategoryFolders = new BindableCollectionEx<ResourceSearchFolderViewModel>(true);
			SelectedItems = new List<ResourceSearchItemViewModel>();
			Fields = new BindableCollectionEx<ResourceSearchFieldSelectionViewModel>(true);
			_selectedSearchFields = new List<IResourceSearchField>();

			IsReadOnly = true; // readonly grids for single and multi selection

			DisplayName = "Resource Search";

			SearchTerm = initialSearchTerm;  // we need to set the Search value to the search terms from the ResourceSearchty popup

			// Loading data and settings before IsReady is set keeps every setter's SearchAndSelect
			// from searching during construction, so the first search happens only on a later
			// change or trigger. The search fields are made once: opening the dialog loads its data
			// again (PopulateData), which must not add a second, unchecked set of fields.
			GenerateOptions();
			PopulateData();
			LoadUserSettings();
			IsReady = true;
		}
		#region Initialization and Loading Data
		public override IEnumerable<IResult> Initialize()
		{
			(GetView() as Views.ResourceSearch.ResourceSearchView)?.FocusAndSelect();
			SelectFirstResult();
			return base.Initialize();
		}

		/// <summary>
		/// This property is bound to the search text box.
		/// When the property is changed a search is triggered.
		/// </summary>
		public string SearchTerm
		{
			get => _searchTerm;
			set
			{
				// A null initial term replaces the empty default, so strategies may receive null;
				// the log line below guards for it.
				if (_searchTerm == value)
					return;
				_searchTerm = value;
				NotifyOfPropertyChange(nameof(SearchTerm));

				NotifyOfPropertyChange(() => SearchTerm);
				SearchAndSelect();
			}
		}

		private void SearchAndSelect()
		{
			if (!IsReady)
				return;

			Search();
			SelectFirstResult();
		}

		/// <summary>
		/// Search for resources.
		/// This is triggered by several events (initial load, change folder, change search term / options, etc).
		/// Searches all resources regardless of selected project or category.
		/// Output:
		///  - Resource list is filtered
		///  - Category folder tree is filtered to categories are relevant (have children)
		/// </summary>
		public void Search()
		{
			// If no search options have been selected, do not return any results
			if (SelectedSearchFields.None(i => i.IsChecked))
			{
				// We still show count of resources though, so the user at least knows how many resources there are
				var baseFolders = _allCategories?.Where(i => i.IsProjectLevel || i.ParentId == Guid.Empty) ?? Array.Empty<ResourceSearchFolderViewModel>();

				ClearAndReplaceCategoryFolders(baseFolders, false);

				ClearAndReplaceResources(Array.Empty<ResourceSearchItemViewModel>());
				return;
			}

			// Snapshots the fields so every strategy searches with the same set.
			var searchFields = SelectedSearchFields.ToArray();

			var results = new Dictionary<ResourceSearchScope, List<ResourceSearchItemViewModel>>();
			Log.Verbose($"[RSVM]: Start Search. Search Term: {_searchTerm ?? "null"} Scope: {EnumExtensions.ToDescription(SelectedScope)}");

			// Only strategies for the selected scope run. Several strategies with the same scope
			// have their results appended to one list.
			_searchStrategies
				.Where(i => SelectedScope == i.Scope)
				.ToArray()
				.ForEach(strategy =>
				{
					List<ResourceSearchItemViewModel> strategyResults = strategy.DoSearch(_searchTerm, searchFields, SelectedMode, CaseSensitivity).ToList();
					if (results.ContainsKey(strategy.Scope))
					{
						results[strategy.Scope].AddRange(strategyResults);
					}
					else
					{
						results.Add(strategy.Scope, strategyResults);
					}
				});

			// Merges the per-scope lists and keeps only the first item seen for each Id, so a
			// resource returned by several strategies appears once.
			var finalResults = new List<ResourceSearchItemViewModel>();
			foreach (var x in results)
				foreach (var c in x.Value)
					if (finalResults.None(i => i.Id == c.Id))
						finalResults.Add(c);

			Log.Verbose($"[RSVM]: Search returned {finalResults.Count} results.");

			// Resources are trimmed to the folders they use plus all ancestors, and project nodes
			// and the root are always kept, so the tree shows only branches with results.
			var categoryIds = GetFolderIdsForResources(finalResults);
			var categories = _allCategories.Where(c => 
				(c.IsProjectLevel || 
				 c.ParentId == Guid.Empty ||   // Keep the "All Resources" folder
				 categoryIds.Contains(c.Id)))  // Remaining must have child objects under them (either directly or indirectly)
				.ToArray();

			ClearAndReplaceCategoryFolders(categories, true);
			ClearAndReplaceResources(finalResults);
		}

		/// <summary>
		/// Selects the first item in the results list.
		/// </summary>
		private void SelectFirstResult()
		{
			if (!IsReady)
				return;

			// The view isn't bound to the grid's default list source, as we don't want users modifying resources from the search box.
			// Therefore we ask the view for the first item in the sort order that the grid currently has.
			var requestFirstItem = new ResourceSearchGetFirstItemClientRequest();
			// The view answers this request with the first row in the grid's current sort order.
			// If nothing answers, Item stays null and the current selection is kept.
			ClientEventBroker.PublishClientRequest(requestFirstItem, true);

			var request = (ResourceSearchItemViewModel)requestFirstItem.Item;

			if (request != null)
			{
				// Select first res
				SelectedResource = request;
			}
		}
		#endregion

		#region Exposed Bindings

		/// <summary>
		/// Binding for the category folders. This is read only.
		/// </summary>
		public BindableCollectionEx<ResourceSearchFolderViewModel> CategoryFolders { get; }

		/// <summary>
		/// Binding for the search results. This is read only.
		/// </summary>
		public BindableCollectionEx<ResourceSearchItemViewModel> Resources { get; }

		/// <summary>
		/// This property is bound to the results grid selection so that CanOk can evaluate the current selection.
		/// </summary>
		public IEnumerable<ResourceSearchItemViewModel> SelectedItems
		{
			get => _selectedItems;
			set
			{
				if (_selectedItems == value)
					return;
				_selectedItems = value;
				NotifyOfPropertyChange(() => CanOk);
                NotifyOfPropertyChange(() => SelectedItems);
			}
		}

		/// <summary>
		/// Checkbox options for which search fields are enabled. 
		/// Displayed in view settings.
		/// </summary>
		public BindableCollectionEx<ResourceSearchFieldSelectionViewModel> Fields { get; }

		/// <summary>
		/// List of selected search fields.
		/// Clone of the Fields collection, but that collection is for checkbox binding, and this collection is stored in the viewmodel.
		/// Controls which search fields to use for filtering during search.
		/// </summary>
		public List<IResourceSearchField> SelectedSearchFields
		{
			get => _selectedSearchFields;
			set
			{
				if (_selectedSearchFields == value)
					return;

				// The list field is readonly, so the same instance is kept and only its contents
				// are replaced. The reference check above skips only when this same list is passed
				// back.
				_selectedSearchFields.ReplaceWith(value);
				// Searches before the change notifications are raised.
				SearchAndSelect();

				NotifyOfPropertyChange(() => SelectedSearchFields);
				NotifyOfPropertyChange(nameof(SelectedSearchFields));
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// Watch for keyboard presses, so the user can search and select resources without using the mouse.
		/// </summary>
		/// <param name="e"></param>
		public void HandleKeyPressed(object e)
		{
			// Anything other than key arguments is ignored.
			if (!(e is KeyEventArgs args))
				return;

			if (args.Key == Key.Escape)
				Cancel();

			if (args.Key == Key.F6)
                ClientEventBroker.PublishClientMessage(new ResourceSearchFocusSearchFieldClientMessage());
		}
		/// <summary>
		/// Keyboard: User pressed ENTER
		/// Double Click: User double clicks in the results grid
		/// </summary>
		/// <param name="e"></param>
		/// <returns></returns>
		public IEnumerable<IResult> GridEnterPressedOrDoubleClick(object e)
		{
			if (CanOk)
				Ok();
			// Because of the yield, this is an iterator, so nothing in the body runs until
			// Caliburn enumerates the returned results.
			yield break;
		}

		/// <summary>
		/// Currently selected category folders / filter folders.
		/// Used to filter the items grid results to a certain folder / subfolder.
		/// </summary>
		public ResourceSearchFolderViewModel SelectedCategory
		{
			get => _selectedCategory;
			set
			{
				if (_selectedCategory == value)
					return;
				_selectedCategory = value;
				NotifyOfPropertyChange(() => SelectedCategory);
				NotifyOfPropertyChange(nameof(SelectedCategory));
				SetFilter();
				ClientEventBroker.PublishClientMessage(new SelectionChangedClientMessage<ResourceSearchFolderViewModel>(LockScope,
					value == null ? Array.Empty<ResourceSearchFolderViewModel>() : new[] { value }, value) { AllItems = CategoryFolders });
			}
		}

		/// <summary>
		/// The item which is currently selected in the results grid.
		/// We don't know the active item when the view switches, so it is easier to just keep track of the selected item, instead of relaying on the grid control.
		/// </summary>
		public ResourceSearchItemViewModel SelectedResource
		{
			get => _selectedResource;
			set
			{
				if (_selectedResource == value)
					return;
				_selectedResource = value;
				NotifyOfPropertyChange(() => CanOk);
                NotifyOfPropertyChange(() => SelectedResource);
				NotifyOfPropertyChange(() => SelectedResource);
				NotifyOfPropertyChange(() => CanOk);
			}
		}

		/// <summary>
		/// Selected search mode (Normal / Wildcard / Regex)
		/// Triggers a new search when changed.
		/// </summary>
		public ResourceSearchMode SelectedMode
		{
			get => _mode;
			set
			{
				if (_mode == value)
					return;
				_mode = value;
				NotifyOfPropertyChange(() => SelectedMode);
				SearchAndSelect();
			}
		}
		/// <summary>
		/// Current search scope.
		/// Triggers new search when changed.
		/// </summary>
		public ResourceSearchScope SelectedScope
		{
			get => _scope;
			set
			{
				if (_scope == value)
					return;
				_scope = value;
				NotifyOfPropertyChange(() => SelectedScope);
				SearchAndSelect();
			}
		}

		/// <summary>
		/// Search case sensitivity.
		/// Triggers new search when changed.
		/// </summary>
		public CaseSensitivity CaseSensitivity
		{
			get => _sensitivity;
			set
			{
				if (_sensitivity == value)
					return;
				_sensitivity = value;
				NotifyOfPropertyChange(() => CaseSensitivity);
				SearchAndSelect();
			}
		}
		#endregion

		#region Helpers

		public string WarningText => "No Resource is Selected";
		#endregion

		/// <summary>
		/// Each read calls GetProjects and builds a new dictionary, and ToDictionary throws on a
		/// duplicate project id.
		/// </summary>
		public Dictionary<Guid, string> ProjectById => 
			_projectsProvider.GetProjects()
				.ToDictionary(k => k.Id, v => v.Name);

		public Guid CurrentProjectId { get; }

		#region Tree Expansion
		/// <summary>
		/// Get the list of resource folders and create a list of ResourceSearchFolderViewModels.
		/// The result should be a list of categories which goes "All Resources" -> Projects -> Project Folders
		/// </summary>
		public override void PopulateData()
		{

			// Categories must be built before resources, because each resource view model is given
			// its folder from _allCategories.
			_allCategories = CreateProjectResourceCategories()
				.ToArray();
			ClearAndReplaceCategoryFolders(_allCategories);

			//Get the resources and add them to the ResourceSearchItemViewModel list
			_allResources = 
				_resourceProvider.GetLocalAndLinkedResources()
							.Select(r => _resourceSearchItemViewModelFactory(r,
								                                             _allCategories.FirstOrDefault(i => i.Id == r.FolderId)))
							.ToArray();

			ClearAndReplaceResources(_allResources);
		}

		/// <summary>
		/// Expands all nodes in the category folder tree view.
		/// </summary>
		private void ExpandAllNodes()
		{
			(GetView() as IHaveATreeList)?.ExpandRootNode(true);
		}

		/// <summary>
		/// Expands the Root node (All Resources Folder) and all project nodes one level below it.
		/// </summary>
		private void ExpandRootAndProjectNodes()
		{
			ExpandRootNode();
			foreach (var project in CategoryFolders.Where(i => i.ParentId == CommonConstants.ResourceSearchAllResourcesFolderId))
			{
				ExpandNode(project);
			}
		}

		/// <summary>
		/// Expands the root node (All Resources Folder)
		/// </summary>
		private void ExpandRootNode()
		{
			(GetView() as IHaveATreeList)?.ExpandRootNode(false);
		}

		/// <summary>
		/// Expands specific node in the category folder tree view.
		/// </summary>
		/// <param name="expandModel"></param>
		private void ExpandNode(ResourceSearchFolderViewModel expandModel)
		{
			(GetView() as IHaveATreeList)?.ExpandNodeFor(expandModel);
		}

		private IEnumerable<ResourceSearchFolderViewModel> CreateProjectResourceCategories()
		{
			var folders  = _resourceProvider.GetLocalAndLinkedCategoryFolders();
			// Null when no folder has this name. Otherwise it is the first match across local and
			// linked folders.
			var allRes = folders.FirstOrDefault(i => i.Name == ClientResources.AllResourcesFolderName); // "All Resources"
			var projectsWithFolders = folders.Select(i => i.ProjectId).Distinct().ToArray();

			var result = new List<ResourceSearchFolderViewModel>();

			// 1) add the "all resources" folder
			var root = CommonConstants.ResourceSearchAllResourcesFolderId;// the folder id we allocate for the ALL Resources folder

			result.Add(_folderViewModelFactory(
						ClientResources.AllResourcesFolderName,
						Guid.Empty,
						root,
						true,
						false,
						allRes));

			foreach (var projectId in projectsWithFolders)
			{
				// Only output the project if we know about it (we may not have project names for projects whose resources are loaded).
				if (projectId == Guid.Empty || !ProjectById.ContainsKey(projectId))
					continue;

				// Create a folder to logically combine all folders of the project
				string caption = projectId == CurrentProjectId ? CommonConstants.ThisProject : ProjectById[projectId];
				result.Add(_folderViewModelFactory(caption, 
					                               root, 
					                               projectId, 
					                               true, 
					                               false, 
					                               null));

				var allResourcesForProj = folders.Where(i => i.ProjectId == projectId).ToArray();

				// 2) The project's own "All Resources" folder is excluded from the tree, as the root node already represents it.
				foreach (var folder in allResourcesForProj.Where(i => i.ProjectId == projectId))
				{
					// Each project's own "All Resources" folder is left out of the tree.
					if (folder.Name == ClientResources.AllResourcesFolderName)
						continue;
					// Project folder ids and project ids share one id space in the tree, because
					// top-level folders take the project id as their parent and the project node
					// uses the project id as its own id.
					var parent = folder.ParentId == Guid.Empty
                                    ? projectId // top level folder of project, parent directly to project node
                                    : folder.ParentId;

					result.Add(parent == projectId
										? _folderViewModelFactory(folder.Name, parent, folder.Id, false, true, folder) // Reparent project folders under project node
										: _folderViewModelFactory(folder.Name, parent, folder.Id, false, false, folder));

				}
			}

			return result;
		}
		#endregion

		
		private void GenerateOptions()
		{
			// Populate the list of search fields from the enumeration of options
			foreach (var searchField in Calretec.ExpertEstimation.Extensions.EnumerableExtensions.GetAll<ResourceSearchFields>().ToArray())
				if (searchField != ResourceSearchFields.HTML)
					Fields.Add(_searchFieldSelectionFactory(searchField));

			// Create the copy of the filter selections to the selected filters collection
			_selectedSearchFields.ReplaceWith(Fields);
		}

		/// <summary>
		/// Sets the filter on the results list to filter for items within the selected filter folder. 
		/// </summary>
		private void SetFilter()
		{
			// Returns without filtering while no view that implements IHaveAGrid is attached.
			var grid = GetView() as IHaveAGrid;
			if (grid == null) // Wait for grid to be instantiated
				return;

			Execute.OnUIThread(() =>
			{
				// Builds the criteria from the current folder tree and the grid's existing
				// criteria, so it must run after CategoryFolders reflects the latest search.
				var crit = _criteriaFactory.GenerateForDescendants(SelectedCategory,
					"FolderId",
					CategoryFolders,
					grid.Grid.FilterCriteria);

				grid.Grid.FilterCriteria = crit;
			});
		}

		/// <summary>
		/// A way to optimize the tree we present.
		/// 
		/// Any search produces a list of folders leading up to the `root` for all resources in the search.
		/// 
		/// </summary>
		/// <param name="resources"></param>
		/// <returns></returns>
		private Guid[] GetFolderIdsForResources(IEnumerable<ResourceSearchItemViewModel> resources)
		{
			// Guid.Empty is seeded so the result is never empty, even with no resources.
			var categoryIds = new List<Guid>{ Guid.Empty }; // parent of all folders, always required
			foreach (var resource in resources)
			{
				// Flatten the list of categories to display to just those that are used by the filtered resources.
				categoryIds.Add(resource.FolderId);

				// Get the ancestry of the folder, so we know not to remove them from the category list
				categoryIds.AddRange(GetFolderDescendants(resource.FolderId));
			}
			// Flatten again
			return categoryIds.Distinct().ToArray();
		}

		/// <summary>
		/// Recursive method to get all parent folders of a specific folder
		/// </summary>
		/// <param name="folderId"></param>
		/// <returns></returns>
		private IEnumerable<Guid> GetFolderDescendants(Guid folderId)
		{
			// Walks up through ParentId, returning the folder followed by its ancestors, and stops
			// when a ParentId is Guid.Empty or an id is not in _allCategories. For example, a
			// folder F under a top-level folder P of project Pr yields F, P, Pr, then the
			// all-resources root id, whose ParentId is Guid.Empty.
			var folder = _allCategories.FirstOrDefault(i => i.Id == folderId);
			if (folder == null)
				return new Guid[]{};
			var folderIds = new List<Guid>{ folderId };
			if (folder.ParentId != Guid.Empty)
				folderIds.AddRange(GetFolderDescendants(folder.ParentId));
			return folderIds;
		}

		#region Actions
		/// <summary>
		/// Ensure only one resource is selected - and that the selection is valid.
		/// </summary>
		public bool CanOk
		{
			get
			{
				// Confirming needs exactly one grid row selected, a tracked SelectedResource and
				// at least one checked search field.
				return SelectedResource != null 
					&& SelectedItems.Count() == 1 
					&& Fields.Any(i => i.IsChecked);
			}
		}

		/// <summary>
		/// User completion confirmation. 
		/// Saves the search settings and closes the popup.
		/// </summary>
		public void Ok()
		{
			CompletedSuccessfully = true;
			SaveUserSettings();
			TryClose(CompletedSuccessfully);
		}

		/// <summary>
		/// User completion action.
		/// Takes no further action.
		/// </summary>
		public void Cancel()
		{
			CompletedSuccessfully = false;
			TryClose(CompletedSuccessfully);
		}
		#endregion

		#region User Settings
		/// <summary>
		/// Load user search settings.
		/// Search mode, scope, case and the checked fields
		/// </summary>
		private void LoadUserSettings()
		{
			var userSettings = _userSettingsProvider.GetSetting<ResourceSearchOptionsModel>(m => m.ResourceSearchOptions);
			
			// IsReady is still false here, so setting these options does not start a search.
			SuppressPropertyChanges(() =>
			{
				CaseSensitivity = userSettings.CaseSensitivity;
				SelectedMode = userSettings.Mode;
				SelectedScope = userSettings.Scope;
			});

			// The fields the last confirmed search used (every field for a new user) are checked.
			foreach (var field in Fields)
				field.IsChecked = userSettings.SelectedFields?.Contains(field.Field) == true;


		}

		/// <summary>
		/// Only the checked fields are saved, along with case, mode and scope. Cancel never reaches
		/// this.
		/// </summary>
		private void SaveUserSettings()
		{
			// Create a DTO to store user settings for this module
			var searchOptions = new ResourceSearchOptionsModel
			{
				CaseSensitivity = CaseSensitivity,
				Mode = SelectedMode,
				Scope = SelectedScope,
				SelectedFields = Fields.Where(i => i.IsChecked).Select(f => f.Field).ToArray()
			};

			// Save DTO to user settings
			_userSettingsProvider.StoreSetting(m => m.ResourceSearchOptions, searchOptions);
		}
		#endregion

		#region Handlers
		public void Handle(SelectionChangedClientMessage<ResourceSearchFolderViewModel> message)
		{
			// If the category selection changed, update the results filter
			if (SelectedCategory != null)
				SetFilter(); // when the category changes we need to reset the view filter
		}

		/// <summary>
		/// Trigger a newsearch
		/// </summary>
		/// <param name="message"></param>
		public void Handle(TriggerResourceSearchClientMessage message)
		{
			SearchAndSelect();
		}
		#endregion

		#region Utilities

		/// <summary>
		/// Does the following things:
		/// 1) Replaces the data source in the category folders tree view with the new collection given
		/// 2) Resets the selected folder when it is no longer part of the tree
		/// 3) Expands the root node and the project nodes
		/// 
		/// </summary>
		/// <param name="folders"></param>
		/// <param name="setSelectedFolder"> sets the selected folder in the tree view to the virtual root, so all resources will be displayed no matter where that falls within the hierarchy</param>
		private void ClearAndReplaceCategoryFolders(IEnumerable<ResourceSearchFolderViewModel> folders, bool setSelectedFolder = false)
		{
			// Cleared first, so an empty input leaves an empty tree and skips node expansion.
			CategoryFolders.Clear();

			if (folders.IsNullOrEmpty())
				return;

			CategoryFolders.AddRange(folders);
			if (setSelectedFolder)
			{
				// A selection that is still present in the new folder set is kept. Otherwise it is
				// replaced by the folder whose Id is Guid.Empty, or null if there is none.
				var hasSelection = SelectedCategory != null;
				var allResourcesFolder = _allCategories.FirstOrDefault(i => i.Id == Guid.Empty);
				if (hasSelection && folders.None(i => i.Id == SelectedCategory.Id))
				{
					SelectedCategory = allResourcesFolder;
				}
			}

			// Expansion must come after the items are added, so the view has nodes to expand.
			ExpandRootAndProjectNodes();
		}

		private void ClearAndReplaceResources(IEnumerable<ResourceSearchItemViewModel> resources)
		{
			Resources.Clear();
			if (resources.IsNullOrEmpty())
				return;
			Resources.AddRange(resources);
		}
		#endregion

		#region Popup settings
		public override System.Dynamic.ExpandoObject GetPopUpViewSettings()
		{
			dynamic expando = new System.Dynamic.ExpandoObject();
			// Min and max are equal and resizing is disabled, so the popup is fixed at 1200 by
			// 768.
			expando.MinHeight = 768;
			expando.MaxHeight = 768;
			expando.MinWidth = 1200;
			expando.MaxWidth = 1200;
			expando.ResizeMode = ResizeMode.NoResize;

			return expando;
		}
		#endregion
	}
}
