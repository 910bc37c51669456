/*
 * Client model of a project folder that copies id, name, parent, root flag and the
 * show-all-projects flag from a ProjectFolderDto.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects;

public class FolderDataModel : IDataModel
{
	public delegate FolderDataModel Factory(ProjectFolderDto dto);

	public Guid Id { get; private set; }
	public string Name {get; set; }
	public Guid ParentId { get; private set; }
	public bool IsRoot { get; private set; }
	public bool IsShowAllProjects { get; private set; }

	/// <summary>
	/// The constructor reuses UpdateWithDto, so a refresh from a newer DTO sets exactly the same
	/// fields; only Name can be set from outside.
	/// </summary>
	public FolderDataModel(ProjectFolderDto dto)
	{
		UpdateWithDto(dto);
	}

	public void UpdateWithDto(ProjectFolderDto dto)
	{
		Id = dto.Id;
		Name = dto.Name;
		ParentId = dto.ParentId;
		IsRoot = dto.IsRoot;
		IsShowAllProjects = dto.IsShowAllProjects;
	}
}
