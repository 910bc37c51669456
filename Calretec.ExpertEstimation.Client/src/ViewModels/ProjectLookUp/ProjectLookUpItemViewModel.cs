using System;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls.LookupEditEx;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectLookUp
{
    /// <summary>
    /// A row of the project lookup: a project (with its folder) or a folder. The text columns are
    /// the ones the lookup filters on.
    /// </summary>
    public class ProjectLookUpItemViewModel : IProjectLookupItem
    {
        public ProjectLookUpItemViewModel(ProjectInfoDataModel project, FolderDataModel folder, string folderPath)
        {
            ProjectInfoDataModel = project;
            Id = project.Id;
            Name = project.Name;
            FolderName = folder?.Name;
            FolderPath = folderPath;
        }

        public ProjectLookUpItemViewModel(FolderDataModel folder, string folderPath)
        {
            Id = folder.Id;
            Name = folder.Name;
            IsFolder = true;
            FolderName = folder.Name;
            FolderPath = folderPath;
        }

        public Guid Id { get; }

        public string Name { get; }

        public bool IsFolder { get; }

        /// <summary>The project shown by the row (null for a folder).</summary>
        public ProjectInfoDataModel ProjectInfoDataModel { get; }

        public string FolderName { get; }

        public string FolderPath { get; }

        public string ProjectReferenceCode => ProjectInfoDataModel?.ProjectReferenceCode;

        public string Description => ProjectInfoDataModel?.Description;

        public string Client => ProjectInfoDataModel?.Client;

        public ProjectType? ProjectType => ProjectInfoDataModel?.ProjectType;

        public ProjectStatus? ProjectStatus => ProjectInfoDataModel?.ProjectStatus;

        public string TenderNumber => ProjectInfoDataModel?.TenderNumber;
    }
}
