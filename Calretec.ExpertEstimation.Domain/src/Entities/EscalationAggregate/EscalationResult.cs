/*
 * Holds the escalation results of one cash-flow scenario as a dictionary of activity results keyed
 * by Guid, and each activity result carries its own item results keyed by Guid. Results arrive
 * either all at once through SetActivityResults or piece by piece through MergeResults, which
 * folds new item results into an activity that is already present. Both summary members build an
 * EscalatedResourceValue from arrays gathered out of ActivityResults; neither of them reads
 * ItemResults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Newtonsoft.Json;

namespace Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate
{
    public class EscalationResult : IEscalationResult
    {
        /// <summary>
        /// Starts with an empty activity dictionary, so MergeResults can be called straight away on
        /// a new result.
        /// </summary>
        public EscalationResult(Guid cashFlowScenarioId)
        {
            CashFlowScenarioId = cashFlowScenarioId;
            ActivityResults = new Dictionary<Guid, IEscalationActivityResult>();
        }


        [JsonConstructor]
        public EscalationResult(Guid cashFlowScenarioId, IDictionary<Guid, IEscalationActivityResult> activityResults, 
            IDictionary<Guid, IEscalationScheduleItemResult> itemResults)
        {
            CashFlowScenarioId = cashFlowScenarioId;
            ActivityResults = activityResults;
            ItemResults = itemResults;
        }

        public Guid CashFlowScenarioId { get; private set; }
        public IDictionary<Guid, IEscalationActivityResult> ActivityResults { get; set; }
        public IDictionary<Guid, IEscalationScheduleItemResult> ItemResults { get; set; }

        public void SetActivityResults(IDictionary<Guid, IEscalationActivityResult> activityResults)
        {
            ActivityResults = activityResults;
        }

        /// <summary>
        /// Keys present in both dictionaries are merged at item level by the existing activity
        /// result. New keys store the incoming activity object itself, not a copy.
        /// </summary>
        public void MergeResults(IDictionary<Guid, IEscalationActivityResult> activityResults)
        {
            foreach (var result in activityResults)
            {
                if (ActivityResults.ContainsKey(result.Key))
                {
                    ActivityResults[result.Key].MergeResults(result.Value.ItemEscalationResults);
                }
                else
                {
                    ActivityResults[result.Key] = result.Value;
                }
            }
        }

        /// <summary>
        /// Flattens the item results of every activity and keeps those whose key is in ids. It then
        /// summarises their resource values; with no match, the summary is built from an empty
        /// array.
        /// </summary>
        public EscalatedResourceValue GetSummarisedEscalationValuesResultsForScheduleIds(HashSet<Guid> ids)
        {
            var itemsResults = ActivityResults.SelectMany(a => a.Value.ItemEscalationResults)
                .Where(i => ids.Contains(i.Key)).Select(i => i.Value);

            return new EscalatedResourceValue(itemsResults.Select(i => i.ResourceEscalationValues).ToArray());
        }

        /// <summary>
        /// Not serialised, and recomputed on every read from the summaries of the individual
        /// activities.
        /// </summary>
        [JsonIgnore]
        public EscalatedResourceValue SummarisedResourceEscalationValues
        {
            get
            {
                return new EscalatedResourceValue(ActivityResults.Values.Select(ier => ier.SummarisedResourceEscalationValues).ToArray());
            }
        }
    }
}
