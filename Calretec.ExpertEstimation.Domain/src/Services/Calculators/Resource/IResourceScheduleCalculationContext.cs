/*
 * Declares the data a resource schedule calculation reads and writes. It covers resources,
 * folders, templates, calendar results and carbon profiles, each looked up by Guid, along with old
 * and new result sets and a list of messages. New results go in through AddNewResourceResult and
 * come back out through GetLatestResourceScheduleResults. GetOldResourceResult reads from the
 * earlier set. Project-wide settings are held in a separate project context, reached through
 * ProjectContext.
 */
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Calculations.Contexts;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Resource
{
    public interface IResourceScheduleCalculationContext : ICalculationContextBase
    {
        IDictionary<Guid, IUpdatableResource> ResourcesById { get; }
        /// <summary>
        /// New results, their summaries and old results are kept in separate maps keyed by resource
        /// Guid, so new and old values for one resource can sit side by side.
        /// </summary>
        IDictionary<Guid, IResourceCalculationResult> NewResourceCalculationResultsById { get; }
        IDictionary<Guid, IResourceCalculationResultSummary> NewResourceCalculationResultSummaryById { get; }
        IDictionary<Guid, IResourceCalculationResult> OldResourceCalculationResultsById { get; }
        IList<ProjectMessage> ResourceResultProjectMessages { get; }
        IResourceScheduleCalculationProjectContext ProjectContext { get; }
        Variables ProjectVariables { get; }
        bool ModifyRateChangedDate { get; }
        IDictionary<Guid, string> ResourceNamesToCalculateById { get; }
        Dictionary<Guid, IResourceCalculationTemplate> ResourceCalculationTemplatesById { get; }
        IResource GetResource(Guid resourceId);
        IResourceCalculationResult GetOldResourceResult(Guid resourceId);
        Dictionary<Guid, ITemplateCalendarCalculationResult> ResourceCalendarCalculationResults { get; }
        void AddNewResourceResult(IResourceCalculationResult result);
        /// <summary>
        /// Names arrive as a set, so duplicate names are never passed in.
        /// </summary>
        IEnumerable<IResource> GetResourcesFromNames(ISet<string> childNames);
        /// <summary>
        /// Returns an array, so callers get a fixed set rather than a lazily evaluated sequence.
        /// </summary>
        IResourceCalculationResult[] GetLatestResourceScheduleResults();
        Dictionary<Guid, DateTimeOffset> ResourceLastModifiedDatesById { get; }
        /// <summary>
        /// A plain flag rather than a token, so cancellation can only be polled through it.
        /// </summary>
        bool HasCalculationBeenCancelled { get; }
        Dictionary<Guid, ResourceType> ResourceTypeByFolderId { get; }
        Dictionary<Guid, IUpdatableResourceFolder> ResourceFoldersById { get; }
        IDictionary<Guid, ICarbonProfile> CarbonProfilesById { get; }
        IDictionary<Guid, Guid> CarbonFactorGroupingByFactorId { get; }
        int NoOfCarbonFactors { get; }
    }
    /// <summary>
    /// Groups the project-level switches, currency data and rate age limits shared by the whole
    /// calculation.
    /// </summary>
    public interface IResourceScheduleCalculationProjectContext
    {
        Guid ProjectId { get; }
        bool IsCalculated { get; }
        bool CalculateUnfinishedTotals { get; }
        bool CalculateResourceUnitsPerUnit { get; }
        string ProjectBaseCurrency { get; }
        IEnumerable<IProjectCurrency> ProjectCurrencies { get; }
        /// <summary>
        /// Maps each resource type to an int? limit, so a type may be present and still carry no
        /// value.
        /// </summary>
        Dictionary<ResourceType, int?> ResourceRateLastChangedAgeLimits { get; }
        /// <summary>
        /// The only settable member of this context, so its value can change after the context is
        /// built.
        /// </summary>
        string OtherResourceTypeTitle { get; set; }
    }
}
