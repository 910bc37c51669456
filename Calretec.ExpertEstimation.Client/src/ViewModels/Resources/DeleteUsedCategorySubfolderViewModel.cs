/*
 * Builds a popup that lists every local resource in a selected category folder and in the folders
 * that GetChildFolders returns for it, along with the path of the selected folder's parent. The
 * constructor does all the data work through BuildAffectedChildFolders, so an invalid folder id
 * throws before any view exists. The view is bound to InUseResources and ParentFolderName. The Ok
 * and Cancel commands only record the outcome in CompletedSuccessfully and close the screen, which
 * leaves any follow-up action to the caller.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Calculations.Calculators.ProjectSummary;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceLookUp;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources;

public sealed class DeleteUsedCategorySubfolderViewModel : PopupViewModel
{
	public delegate DeleteUsedCategorySubfolderViewModel Factory(Guid selectedFolderId);

	private readonly Guid _selectedFolderId;

	private readonly IResourceProvider _resourceProvider;

	private ObservableCollection<ResourceLookupItemViewModel> _inUseResources;

	private string _parentFolderName;

	public ObservableCollection<ResourceLookupItemViewModel> InUseResources
	{
		get
		{
			return _inUseResources;
		}
		private set
		{
			if (_inUseResources == value)
			{
				return;
			}
			_inUseResources = value;
			NotifyOfPropertyChange("InUseResources");
		}
	}

	public string ParentFolderName
	{
		get
		{
			return _parentFolderName;
		}
		private set
		{
			if (!(_parentFolderName == value))
			{
				_parentFolderName = value;
				NotifyOfPropertyChange("ParentFolderName");
			}
		}
	}

	/// <summary>
	/// Throws InvalidOperationException if the selected folder or its parent is absent from the
	/// local category folders.
	/// </summary>
	public DeleteUsedCategorySubfolderViewModel(Guid selectedFolderId, IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IResourceProvider resourceProvider)
		: base(clientEventBroker, securityProvider)
	{
		DisplayName = "Resources to be Relocated";
		_selectedFolderId = selectedFolderId;
		_resourceProvider = resourceProvider;
		BuildAffectedChildFolders();
	}

	protected override void OnViewLoaded(object view)
	{
		base.OnViewLoaded(view);
		// IsReady is set only after the base load logic has run.
		base.IsReady = true;
	}

	public override ExpandoObject GetPopUpViewSettings()
	{
		dynamic popUpViewSettings = base.GetPopUpViewSettings();
		popUpViewSettings.ResizeMode = ResizeMode.CanResizeWithGrip;
		popUpViewSettings.SizeToContent = SizeToContent.Manual;
		popUpViewSettings.MinHeight = 300f;
		popUpViewSettings.Height = 500f;
		popUpViewSettings.MinWidth = 1100f;
		popUpViewSettings.Width = 1100f;
		return popUpViewSettings;
	}

	public IResult OkCommand()
	{
		// The caller reads CompletedSuccessfully to tell confirmation apart from cancellation,
		// since both commands close the screen the same way.
		base.CompletedSuccessfully = true;
		return Close.Screen(this);
	}

	public IResult CancelCommand()
	{
		base.CompletedSuccessfully = false;
		return Close.Screen(this);
	}

	private void BuildAffectedChildFolders()
	{
		Dictionary<Guid, FolderModel> relevantCategoriesDictionary = _resourceProvider.GetLocalCategoryFolders().ToDictionaryWithCapacity((FolderModel i) => i.Id, (FolderModel i) => i);
		// Both failure branches throw the same message, even though this one means the selected
		// folder itself is missing.
		if (!relevantCategoriesDictionary.TryGetValue(_selectedFolderId, out var selectedValue))
		{
			throw new InvalidOperationException("Parent folder not found.");
		}
		Guid parentId = selectedValue.ParentId;
		// An empty ParentId counts as having no parent, so a folder at the top level cannot be
		// processed here.
		if (parentId == Guid.Empty || !relevantCategoriesDictionary.TryGetValue(parentId, out var parentValue))
		{
			throw new InvalidOperationException("Parent folder not found.");
		}
		ParentFolderName = parentValue.FolderPath ?? "Unknown Folder Path";
		// Grouping by FolderId lets each folder's resources be looked up once instead of scanning
		// all resources per folder.
		Dictionary<Guid, List<ResourceModel>> resourcesInVisibleFoldersDictionary = (from r in _resourceProvider.GetLocalResources()
			group r by r.FolderId).ToDictionaryWithCapacity((IGrouping<Guid, ResourceModel> g) => g.Key, (IGrouping<Guid, ResourceModel> g) => g.ToList());
		HashSet<Guid> relevantFolderIds = relevantCategoriesDictionary.Values.GetChildFolders(selectedValue).Select((FolderModel folder) => folder.Id).ToHashSet();
		// The selected folder is added explicitly so that resources stored directly in it are
		// listed too.
		relevantFolderIds.Add(selectedValue.Id);
		InUseResources = GetResourcesInRelevantFolders(relevantFolderIds, resourcesInVisibleFoldersDictionary, relevantCategoriesDictionary);
	}

	private static ObservableCollection<ResourceLookupItemViewModel> GetResourcesInRelevantFolders(HashSet<Guid> relevantFolders, Dictionary<Guid, List<ResourceModel>> resourceFolderGroups, Dictionary<Guid, FolderModel> allCategories)
	{
		// Folders without resources are skipped by the ContainsKey check. For example, with
		// selected folder A holding two resources and child B holding none, the result has two
		// items, each paired with folder A. Item order follows HashSet enumeration.
		IEnumerable<ResourceLookupItemViewModel> source = from folderId in relevantFolders
			where resourceFolderGroups.ContainsKey(folderId)
			from resource in resourceFolderGroups[folderId]
			select new ResourceLookupItemViewModel(resource, allCategories[folderId]);
		return new ObservableCollection<ResourceLookupItemViewModel>(source);
	}
}
