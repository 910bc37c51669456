/*
 * Holds one project's metadata copied from a ProjectMetadataDto. Id is fixed at construction.
 * Every other value is copied by UpdateDetails, which the constructor also calls, so an existing
 * instance can be refreshed in place from a newer DTO.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects
{
    public class ProjectInfoDataModel : IHaveAName, IDataModel, IIdentifiable
    {
        public delegate ProjectInfoDataModel Factory(ProjectMetadataDto propertiesDto);

        public ProjectInfoDataModel(ProjectMetadataDto propertiesDto)
        {
            // Id is set only here; UpdateDetails never changes it, even if it is given a DTO with
            // a different Id.
            Id = propertiesDto.Id;
            
            UpdateDetails(propertiesDto);
        }


        /// <summary>
        ///     Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; private set; }

        /// <summary>
        ///     Gets or sets the name for reporting.
        /// </summary>
        /// <value>The name for reporting.</value>
        public string ProjectNameForReporting { get; private set; }

        public Guid Id { get; }

        public string ProjectReferenceCode { get; set; }

        public Guid FolderId { get; set; }

        public Guid LockId { get; set; }

        public string Client { get; set; }

        public string Description { get; set; }

        public ProjectType ProjectType { get; set; }
        public ProjectStatus ProjectStatus { get; set; }

        public DateTimeOffset? Created { get; set; }

        public string CreatedBy { get; set; }

        public DateTimeOffset? LastModifiedDate { get; set; }

        public DateTimeOffset? SubmissionDueDate { get; set; }

        public DateTimeOffset? SubmittedDate { get; set; }

        public string TenderNumber { get; set; }

        public bool IsProtected { get; set; }

        public bool AllowReadOnlyAccess { get; set; }

        public bool IsArchived { get; set; }

        public string ProjectBaseCurrency { get; set; }

        /// <summary>
        /// A public field rather than a property, copied from the DTO like the rest.
        /// </summary>
        public decimal? ProjectTotal;


        /// <summary>
        /// Copies every value except Id, overwriting the previous ones. No change notification is
        /// raised.
        /// </summary>
        public void UpdateDetails(ProjectMetadataDto propertiesDto)
        {
            Name = propertiesDto.Name;
            ProjectNameForReporting = propertiesDto.ProjectNameForReporting;
            Client = propertiesDto.Client;
            Description = propertiesDto.Description;
            ProjectType = propertiesDto.ProjectType;
            ProjectStatus = propertiesDto.ProjectStatus;
            Created = propertiesDto.Created;
            CreatedBy = propertiesDto.CreatedBy;
            ProjectTotal = propertiesDto.ProjectTotal;
            FolderId = propertiesDto.FolderId;
            LockId = propertiesDto.LockId;
            TenderNumber = propertiesDto.TenderNumber;
            IsProtected = propertiesDto.IsProtected;
            ProjectReferenceCode = propertiesDto.ProjectReferenceCode;
            // DateTimeOffset.MinValue is read as "no date" and stored as null; any other value,
            // including null, is copied unchanged. The other dates are copied without this
            // mapping.
            LastModifiedDate = propertiesDto.LastModifiedDate == DateTimeOffset.MinValue? null: propertiesDto.LastModifiedDate;
            SubmissionDueDate = propertiesDto.SubmissionDueDate;
            SubmittedDate = propertiesDto.SubmittedDate;
            IsArchived = propertiesDto.IsArchived;
            ProjectBaseCurrency = propertiesDto.ProjectBaseCurrency;
            AllowReadOnlyAccess = propertiesDto.AllowReadOnlyAccess;
        }
    }
}
