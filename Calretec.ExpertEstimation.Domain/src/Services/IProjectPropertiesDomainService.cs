/*
 * Declares reads and updates of a project's properties. These cover details, linked-project
 * details, totals, currencies, archiving, user-defined columns, locking and password protection.
 * There are also grouped getters for tax, currency, schedule, date and workflow settings. All but
 * two methods key on a project Guid. GetProjectPolicies and GetLinkedProjectProperties take
 * RequestBase-wrapped requests instead.
 */
using System;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Models;
using Calretec.ExpertEstimation.WebServices.Project;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public interface IProjectPropertiesDomainService
    {
        GetProjectPoliciesResponse GetProjectPolicies(RequestBase<GetProjectPoliciesRequest> request);

        /// <summary>
        /// Takes an int clientId in addition to the project id and the new properties.
        /// </summary>
        UpdateProjectDetailsResponse UpdateProjectDetails(Guid projectId, int clientId, ProjectPropertiesDto properties);
        UpdateLinkProjectDetailsResponse UpdateLinkProjectDetails(Guid projectId, LinkProjectDetailsDto linkProjectDetails);

        /// <summary>
        /// projectTotal is a nullable decimal, so callers may pass null.
        /// </summary>
        void UpdateProjectTotal(Guid projectId, decimal? projectTotal);

        ValidateAllLinkedProjectsResponse ValidateAllLinkedProjects(Guid projectId);
        void UpdateProjectCurrencies(Guid projectId, PasteProjectCurrenciesRequest newProjectCurrenciesRequest);

        void ReinsertCurrency(Guid projectId, ResourceCurrencyReinsertDto reinsertCurrencyModel);

        void SetProjectIsArchived(Guid projectId);

        /// <summary>
        /// Resource user-defined columns and cost-schedule user-defined columns are created through
        /// separate methods, and each returns a Guid.
        /// </summary>
        Guid CreateResourceUserDefinedColumn(Guid projectId, IUserDefinedColumn userDefinedColumn);

        Guid CreateCostScheduleUserDefinedColumn(Guid projectId, IUserDefinedColumn userDefinedColumn);

        /// <summary>
        /// Takes the lock state and an array of LockDto entries together.
        /// </summary>
        SetProjectLockedResponse SetProjectLocked(Guid projectId, bool isLocked, LockDto[] projectLocks);

        RemoveProjectProtectionResponse RemoveProjectPassword(Guid projectId, string password);

        /// <summary>
        /// Takes the new password, the previous password hash and the previous read-only access
        /// flag. Two booleans, updatePassword and updateAccess, sit alongside these values.
        /// </summary>
        SetProjectProtectionResponse SetProjectPassword(Guid projectId, string password, string previousPasswordHash, bool allowReadOnlyAccess, bool? previousAllowReadOnlyAccess, bool updatePassword, bool updateAccess);

        GetProjectPropertiesResponse GetAllProjectProperties(Guid projectId);

        ProjectPropertiesTaxInformationDto GetTaxInformationProperties(Guid projectId);

        GetLinkedProjectsResponse GetLinkedProjectProperties(RequestBase<GetLinkedProjectsRequest> request);

        ProjectPropertiesCurrencyDto GetCurrencyProperties(Guid projectId);

        ProjectPropertiesSchedulesDto GetScheduleProperties(Guid projectId);

        ProjectPropertiesDatesDto GetProjectDatesProperties(Guid projectId);

        ProjectPropertiesWorkflowDto GetProjectWorkflowProperties(Guid projectId);
    }
}
