using System;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.ProjectSavePoints;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.Manage.ProjectSavePoints
{
    /// <summary>
    /// One row of the project save points grid. A save point holds a project export when the
    /// server stored its attachment (a non-zero length); that export may include the earlier save
    /// points too.
    /// </summary>
    public class ProjectSavePointViewModel : ValidatedModelBase, IIdentifiable
    {
        public ProjectSavePointViewModel(ProjectSavePointDto dto)
        {
            Id = dto.Id;
            Name = dto.Name;
            Description = dto.Description;
            UtcCreatedDate = dto.UtcCreatedDate;
            HasProjectExport = dto.AttachmentByteLength > 0;
            HasProjectExportWithSavePoints = HasProjectExport && dto.IncludesPreviousSavePoints;
        }

        public Guid Id { get; }

        public string Name { get; set; }

        public string Description { get; set; }

        public DateTimeOffset UtcCreatedDate { get; }

        public bool HasProjectExport { get; }

        public bool HasProjectExportWithSavePoints { get; }
    }
}
