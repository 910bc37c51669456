/*
 * Describes one project's metadata and total for the API, filled either property by property or
 * from a ProjectMetadataDto by the second constructor. The constructor copies the fields across
 * and turns type and status into text with ToString. It keeps only the clock time of each
 * DateTimeOffset by taking its DateTime. It withholds the total and base currency for a protected
 * project. ProjectTotal is stored as given and passed through Trunc only when read, and it stays
 * null when never set.
 */
using System;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.APIv2Models.ResponseModels;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Helpers;

namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    public class ProjectResponseModel : ResponseModelBase
    {
        private decimal? _projectTotal;

        public Guid Id { get; set; }
        public string? Name { get; set; }
        public string? ProjectStatus { get; set; }
        public string? ProjectType { get; set; }
        public string? Description { get; set; }
        public DateTime? LastModifiedDate { get; set; }
        public string? Folder { get; set; }
        public string? TenderNumber { get; set; }
        public DateTime CreatedDate { get; set; }
        public string? CreatedBy { get; set; }
        public DateTime? SubmissionDueDate { get; set; }
        public DateTime? SubmittedDate { get; set; }
        public string? Client { get; set; }

        public decimal? ProjectTotal
        {
            get => _projectTotal?.Trunc();
            set => _projectTotal = value;
        }
        public string? ProjectReferenceCode { get; set; }
        public bool HasPassword { get; set; }
        public bool IsArchived { get; set; }
        public string? ProjectBaseCurrency { get; set; }

        public ProjectResponseModel()
        {
        }

        /// <summary>
        /// projectDto must not be null, because the first member access would throw.
        /// </summary>
        public ProjectResponseModel(ProjectMetadataDto projectDto)
        {
            Id = projectDto.Id;
            HasPassword = projectDto.IsProtected;
            IsArchived = projectDto.IsArchived;
            Name = projectDto.Name;
            // Folder is always set to an empty string here, whatever the DTO holds.
            Folder = string.Empty;
            TenderNumber = projectDto.TenderNumber;
            Client = projectDto.Client;
            ProjectType = projectDto.ProjectType.ToString();

            ProjectStatus = projectDto.ProjectStatus.ToString();

            // CreatedDate is not nullable, so a missing creation date becomes default(DateTime)
            // rather than null.
            CreatedDate = projectDto.Created?.DateTime ?? default;

            CreatedBy = projectDto.CreatedBy;

            // DateTimeOffset.MinValue counts as never modified and maps to null. Any other value
            // keeps its clock time and drops the offset.
            LastModifiedDate = projectDto.LastModifiedDate == DateTimeOffset.MinValue ? (DateTime?)null : projectDto.LastModifiedDate.DateTime;
            Description = projectDto.Description;
            ProjectReferenceCode = projectDto.ProjectReferenceCode;
            SubmissionDueDate = projectDto.SubmissionDueDate?.DateTime;
            SubmittedDate = projectDto.SubmittedDate?.DateTime;

            // For a protected project both properties stay null, so the response carries no total
            // or currency for it.
            if (HasPassword == false)
            {
                ProjectTotal = projectDto.ProjectTotal;
                ProjectBaseCurrency = projectDto.ProjectBaseCurrency;
            }
        }
    }
}
