/*
 * Holds the state shared by one resource schedule calculation run, built from lookup dictionaries
 * the caller supplies. Calculators read resources, templates, calendar results, folders and carbon
 * data through it, and the previous results through the "old" dictionary. Each freshly computed
 * result is written into two "new" dictionaries created here. GetLatestResourceScheduleResults
 * merges old and new so that later steps see the current state. Messages go into the caller's
 * list, and cancellation is polled through the stored token.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectResultsAggregate;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Resource
{
	public class ResourceScheduleCalculationContext : IResourceScheduleCalculationContext
	{
		/// <summary>
		/// Kept so HasCalculationBeenCancelled can poll it; nothing here throws on cancellation, so
		/// callers must check the flag themselves.
		/// </summary>
		private CancellationToken _cancellationToken;
		/// <summary>
		/// Every dictionary except the last-modified dates is stored as given, so the context
		/// shares, and may mutate, the caller's collections.
		/// </summary>
		public ResourceScheduleCalculationContext(IDictionary<Guid, IUpdatableResource> resourcesById,
												  IDictionary<Guid, IResourceCalculationResult> oldResourceCalculationResultsById,
												  IList<ProjectMessage> resourceResultProjectMessages,
												  IResourceScheduleCalculationProjectContext projectContext,
												  Variables projectVariables,
												  IDictionary<Guid, string> resourceNamesToCalculateById,
												  Dictionary<Guid, IResourceCalculationTemplate> resourceCalculationTemplatesById,
												  Dictionary<Guid, ITemplateCalendarCalculationResult> resourceCalendarCalculationResults,
												  CancellationToken cancellationToken,
												  Dictionary<Guid, Enums.ResourceType> parentResourceTypeIdsByType,
												  Dictionary<Guid, IUpdatableResourceFolder> resourceFoldersById,
												  Dictionary<Guid, DateTimeOffset> resourceLastModifiedDatesById,
												  IDictionary<Guid, ICarbonProfile> carbonProfilesById,
												  IDictionary<Guid, Guid> carbonFactorGroupingByFactorId,
												  int noOfCarbonFactors)
		{
			ResourcesById = resourcesById;
			OldResourceCalculationResultsById = oldResourceCalculationResultsById;
			// The two "new" dictionaries are always created empty here and filled only through
			// AddNewResourceResult, which keeps both keyed by the same ids.
			NewResourceCalculationResultsById = new Dictionary<Guid, IResourceCalculationResult>();
			NewResourceCalculationResultSummaryById = new Dictionary<Guid, IResourceCalculationResultSummary>();
			ProjectContext = projectContext;
			ProjectVariables = projectVariables;
			ResourceNamesToCalculateById = resourceNamesToCalculateById;
			ResourceCalculationTemplatesById = resourceCalculationTemplatesById;
			ResourceCalendarCalculationResults = resourceCalendarCalculationResults;
			// A null dates argument is replaced with an empty dictionary, so lookups on this
			// property never hit a null reference.
			ResourceLastModifiedDatesById = resourceLastModifiedDatesById ?? new Dictionary<Guid, DateTimeOffset>();
			ResourceResultProjectMessages = resourceResultProjectMessages;
			ResourceFoldersById = resourceFoldersById;
			CarbonProfilesById = carbonProfilesById;
			CarbonFactorGroupingByFactorId = carbonFactorGroupingByFactorId;
			NoOfCarbonFactors = noOfCarbonFactors;
			// The parameter is stored under a different property name; the dictionary is keyed by
			// folder id with the folder's resource type as value.
			ResourceTypeByFolderId = parentResourceTypeIdsByType;
			_cancellationToken = cancellationToken;
		}

		public Dictionary<Guid, Enums.ResourceType> ResourceTypeByFolderId { get; }
		public Dictionary<Guid, IUpdatableResourceFolder> ResourceFoldersById { get; }
		public IDictionary<Guid, ICarbonProfile> CarbonProfilesById { get; }
		public IDictionary<Guid, Guid> CarbonFactorGroupingByFactorId { get; }
		public int NoOfCarbonFactors { get; }
		public IDictionary<Guid, IUpdatableResource> ResourcesById { get; }
		public IDictionary<Guid, IResourceCalculationResult> NewResourceCalculationResultsById { get; }
		public IDictionary<Guid, IResourceCalculationResultSummary> NewResourceCalculationResultSummaryById { get; }
		public IDictionary<Guid, IResourceCalculationResult> OldResourceCalculationResultsById { get; }
		public IList<ProjectMessage> ResourceResultProjectMessages { get; }
		public IResourceScheduleCalculationProjectContext ProjectContext { get; }
		public Variables ProjectVariables { get; }
		public IDictionary<Guid, string> ResourceNamesToCalculateById { get; }
		public Dictionary<Guid, IResourceCalculationTemplate> ResourceCalculationTemplatesById { get; }
		public Dictionary<Guid, ITemplateCalendarCalculationResult> ResourceCalendarCalculationResults { get; }
		public Dictionary<Guid, DateTimeOffset> ResourceLastModifiedDatesById { get; }
		/// <summary>
		/// Reflects the token's state at the moment it is read, so long loops should re-check it
		/// rather than cache the value.
		/// </summary>
		public bool HasCalculationBeenCancelled => _cancellationToken.IsCancellationRequested;
		/// <summary>
		/// Mirrors the project result's IsCalculatedForResources flag captured by the project
		/// context.
		/// </summary>
		public bool ModifyRateChangedDate => ProjectContext.IsCalculated;

		/// <summary>
		/// A null dictionary makes the conditional access yield null, and `!= true` then returns
		/// null, just as a missing id does; only a hit returns the resource.
		/// </summary>
		public IResource GetResource(Guid resourceId)
		{
			return ResourcesById?.TryGetValue(resourceId, out var result) != true ? null : result;
		}

		/// <summary>
		/// Same lookup pattern as GetResource, applied to the previous run's results.
		/// </summary>
		public IResourceCalculationResult GetOldResourceResult(Guid resourceId)
		{
			return OldResourceCalculationResultsById?.TryGetValue(resourceId, out var result) != true ? null : result;
		}

		/// <summary>
		/// The cast throws InvalidCastException if the result does not also implement
		/// IResourceCalculationResultSummary, but only after the first dictionary has been updated.
		/// Adding the same id again replaces the earlier entries.
		/// </summary>
		public void AddNewResourceResult(IResourceCalculationResult result)
		{
			NewResourceCalculationResultsById[result.Id] = result;
			NewResourceCalculationResultSummaryById[result.Id] = (IResourceCalculationResultSummary)result;
		}

		/// <summary>
		/// Matches on Name, so several resources sharing a name are all returned; the array is
		/// materialised at once, so later dictionary changes do not affect it.
		/// </summary>
		public IEnumerable<IResource> GetResourcesFromNames(ISet<string> childResourceNames)
		{
			return ResourcesById.Values.Where(r => childResourceNames.Contains(r.Name)).ToArray();
		}

		/// <summary>
		/// Drops old results whose resource no longer exists or that already have a new result,
		/// then appends all new results. For example, old {A, B, C}, resources {A, B} and new {B'}
		/// give {A, B'}. Union also removes duplicates under the results' own equality.
		/// </summary>
		public IResourceCalculationResult[] GetLatestResourceScheduleResults()
		{
			// Need to have an array to store the old ids of results that might need to be mutated as part of the
			// calculation, e.g. (Adding new results to other results, thus the foreach would throw a 
			// CollectionWasModified exception.
			return OldResourceCalculationResultsById.Values
								.Where(r => ResourcesById.ContainsKey(r.Id)
									&& !NewResourceCalculationResultsById.ContainsKey(r.Id))
								.Union(NewResourceCalculationResultsById.Values).ToArray();
		}

		/// <summary>
		/// Tags messages from this context as coming from the resource calculation.
		/// </summary>
		public ProjectMessageSource ProjectMessageSource => ProjectMessageSource.Resources;


		public void AddProjectMessage(ProjectMessage message)
		{
			ResourceResultProjectMessages.Add(message);
		}
	}
}
