/*
 * Holds the open project's details as properties with getters only; LoadProjectInformation accepts
 * a ProjectInformationDto and ResetProjectInformation resets what is held. Properties cover
 * identity and descriptive text, status, calculation and naming settings, edition, lock and
 * read-only state, policies, save points and tax. IFormattingProvider, declared alongside, builds
 * on IProjectModelDataProvider to expose a FormattingModel.
 */
using System;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.ProjectInformation.Query;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Formatting;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Project;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Project.ProjectSavePoints;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers
{
    public interface ICurrentProjectInformationProvider
    {
        Guid ProjectId { get; }
        Guid FolderId { get; }
        string ProjectName { get; }
        string ProjectNameForReporting { get; }
        string Description { get; }
        string Client { get; }
        string TenderNumber { get; }
        string ProjectReferenceCode { get; }
        ProjectStatus ProjectStatus { get; }
        DateTimeOffset? Created { get; }
        /// <summary>
        /// Exposed as raw bytes rather than text; this interface does not fix their format.
        /// </summary>
        byte[] ProjectNote { get; }
        FeatureUsageTotalsDto FeatureUsageTotals { get; }

        /// <summary>
        /// Boolean project settings that govern unfinished totals, read-only rules for cost
        /// estimates and upper-case resource names.
        /// </summary>
        bool CalculateUnfinishedTotals { get; }
        bool CheckCostEstimatesAreReadOnly { get; }
        bool FinshedCostEstimatesAreReadOnly { get; }
        bool EnforceUpperCaseResourceNames { get; }

        Editions CurrentEdition { get; }
        /// <summary>
        /// Lock, protection and read-only flags are separate properties, so callers check each one
        /// they depend on.
        /// </summary>
        bool IsProjectLocked { get; }
        bool IsProtected { get; }
        bool AllowReadOnlyAccess { get; }
        bool IsOpenedReadOnly { get; }
        ProjectPolicyModel[] ProjectPolicies { get; }
        ProjectSavePointDataModel[] ProjectProjectSavePoints { get; }
        Guid ProjectSavePointsLockRecordId { get; }
        ProjectSource CreateProjectSource();
        void LoadProjectInformation(ProjectInformationDto projectInformation);

        void ResetProjectInformation();
        /// <summary>
        /// Tax settings: a name, a decimal rate and whether provisional sum values already include
        /// tax.
        /// </summary>
        string TaxName { get; }
        decimal TaxRate { get; }
        bool ProvisionalSumValuesAreInclusiveOfTax { get; }
    }

    public interface IFormattingProvider : IProjectModelDataProvider
    {
        FormattingModel FormattingModel { get; }
    }
}
