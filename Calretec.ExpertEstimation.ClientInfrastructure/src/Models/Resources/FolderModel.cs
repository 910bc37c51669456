/*
 * Holds one resource folder's id, parent, name, project and lock state for the client. A base
 * folder is frozen after construction, because the Id, ParentId and Name setters ignore writes
 * while IsBaseFolder is true, so UpdateFromDto leaves such a folder unchanged. The base folder for
 * the Other resource type is recognised by its name and shown under a display title.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.Enums;
using static Calretec.ExpertEstimation.ClientInfrastructure.ClientConstants;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;

public class FolderModel : IFolderModel
{
	public FolderModel(Guid id, Guid parentId, string name, Guid projectId, Guid currentProjectId, bool isBaseFolder = false)
	{
		// Id and ParentId are set before IsBaseFolder, so their setter guards still see false and
		// the constructor values are always stored.
		Id = id;
		ParentId = parentId;
		IsBaseFolder = isBaseFolder;
		// For example, a base folder named exactly like ResourceType.Other gets the display title
		// as its name, while any other name is kept as given.
		IsOtherBaseFolder = IsBaseFolder && name == ResourceType.Other.ToString();
		_name = IsOtherBaseFolder && IsBaseFolder ? PropertyDisplayTitles.OtherResourceTypeTitle : name;
		ProjectId = projectId;
		_currentProjectId = currentProjectId;
	}

	private Guid _id;
	public Guid Id
	{
		get => _id;
		set
		{
			if (IsBaseFolder) return;
			_id = value;
		}
	}

	private Guid _parentId;
	public Guid ParentId
	{
		get => _parentId;
		set
		{
			if (IsBaseFolder) return;
			_parentId = value;
		}
	}

	public Guid ProjectId { get; set; }
	public string FolderPath { get; set; }
	private readonly Guid _currentProjectId;

	private string _name;
	public string Name
	{
		get => _name;
		set
		{
			if (IsBaseFolder) return;
			_name = value;
		}
	}

	public bool IsBaseFolder { get; set; }

	public bool IsOtherBaseFolder { get; }
	public bool IsLocked { get; set; }
	public string LockedBy { get; set; }
	/// <summary>
	/// True when the folder's project differs from the current project passed to the constructor.
	/// </summary>
	public bool IsLinkedProjectCategory => ProjectId != _currentProjectId;

	/// <summary>
	/// This is the only way to rename the Other base folder, since the Name setter ignores writes
	/// on base folders.
	/// </summary>
	public void SetNameForOtherBaseFolder(string newName)
	{
		if (IsOtherBaseFolder && IsBaseFolder) _name = newName;
	}

	public void UpdateFromDto(Dtos.Resources.FolderDto dto)
	{
		Name = dto.Name;
		ParentId = dto.ParentId;
		Id = dto.Id;
	}
}
