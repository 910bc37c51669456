using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.CalculationContexts
{
    /// <summary>
    /// Calculation context containing all required info to calculate a cost schedule.
    /// </summary>
    public class DirectCostScheduleCalculationContext : IDirectCostScheduleCalculationContext
    {
        /// <summary>
        /// The bag is handed in by the caller and shared, so messages added here are seen by
        /// whoever owns it, and several item calculations may add at once.
        /// </summary>
        private readonly ConcurrentBag<ProjectMessage> projectMessages;

        /// <summary>
        /// Every dictionary is held by reference, not copied, so entries the calculation adds to
        /// Results or ItemReferencesById are visible to the caller.
        /// </summary>
        public DirectCostScheduleCalculationContext(
           ProjectScheduledCalculationContext projectScheduledCalculationContext,
           GlobalVariables globalVariables,
           GlobalVariables takeOffVariables,
           IDictionary<Guid, IResourceCalculationResultSummary> calculatedResources,
           IDictionary<string, Guid> resourceIdsByName,
           IDictionary<string, IMatrixCalculationResult> matrixItemsByMatrixNameAndLocation,
           IDictionary<Guid, IDirectCostScheduleItem> itemsById,
           IDictionary<Guid, ICostEstimateCalculationResult> costEstimateCalculationResultsById,
           IDictionary<Guid, IDirectCostScheduleItemCalculationResult> results,
           IDictionary<string, Dictionary<Guid, string>> userColumnValues,
           IDictionary<Guid, CostScheduleItemCalculationContextReference<IDirectCostScheduleItem, IDirectCostScheduleItemCalculationResult>> itemReferencesById,
           bool calculateUnfinishedItems,
           Guid projectId,
           ConcurrentBag<ProjectMessage> projectMessages)
        {
            this.ProjectScheduledCalculationContext = projectScheduledCalculationContext;

            // Global and take-off variables are combined into one lookup; the item contexts
            // resolve names only through this Variables instance.
            Variables = new Variables(globalVariables, takeOffVariables: takeOffVariables);
            this.CalculatedResourcesById = calculatedResources;
            this.ResourceIdsByName = resourceIdsByName; 
            this.MatrixItemResultsByMatrixName = matrixItemsByMatrixNameAndLocation;
            this.ItemsById = itemsById;
            this.CostEstimateCalculationResultsById = costEstimateCalculationResultsById;

            // Collects every id that some item names as its effective parent, so membership in
            // this set marks an item that has children.
            var effectiveParentIds = this.ItemsById.Values.Select(i => i.EffectiveParentId).ToHashSet();
            // An item maps to true when at least one other item has it as effective parent, and
            // false otherwise, so leaf items appear with false. ToDictionary throws if two items
            // share an id.
            this.IsTopLevelParentByItemId = this.ItemsById.Values.ToDictionary(i => i.Id, i => effectiveParentIds.Contains(i.Id));

            this.Results = results;
            // Starts empty for each schedule context; item contexts keep their own action lists.
            this.Actions = new List<string>();

            this.UserColumnValues = userColumnValues;

            this.CalculateUnfinishedItems = calculateUnfinishedItems;
            this.ProjectId = projectId;

            this.ItemReferencesById = itemReferencesById;

            this.projectMessages = projectMessages;
        }

        /// <summary>
        /// Gets the scheduling calcuation context needed to get the date/quantities and determine revenue
        /// </summary>
        public ProjectScheduledCalculationContext ProjectScheduledCalculationContext
        { get; }


        /// <summary>
        /// Gets the variables available at this point in the calculation.
        /// </summary>
        public Variables Variables
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the calculated resources available to this point in the calculation.
        /// </summary>
        public IDictionary<Guid, IResourceCalculationResultSummary> CalculatedResourcesById
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets thhe resource ids by name
        /// </summary>
        public IDictionary<string, System.Guid> ResourceIdsByName
        {
            get;
            set;
        }

        /// <summary>
        /// A dictionary with the item id as key and a boolean set to true when the item is a top level parent
        /// (every other item is a child of the item).
        /// </summary>
        public IDictionary<Guid, bool> IsTopLevelParentByItemId { get; }

        /// <summary>
        /// Gets or sets the Dictionary of MatrixCalculationResults available to this point in the calculation.
        /// </summary>
        public IDictionary<string, IMatrixCalculationResult> MatrixItemResultsByMatrixName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Dictionary of ItemSummaryCalculationResults available to this point in the calculation.
        /// </summary>
        public IDictionary<Guid, IDirectCostScheduleItem> ItemsById
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the Dictionary of Resources available to this point in the calculation.
        /// </summary>
        public IDictionary<Guid, ICostEstimateCalculationResult> CostEstimateCalculationResultsById
        {
            get;
        }

        /// <summary>
        /// The results of the cost schedule calculation.
        /// </summary>
        public IDictionary<Guid, IDirectCostScheduleItemCalculationResult> Results { get; protected set; }

        /// <summary>
        /// Gets or sets the references by item Id of the items as they are processed by the cost calculation.
        /// Items are added to the references when the expression refer to things like (P)10:no:row, and later
        /// the items of the references are checked to see if they were calculated as the calculation order is
        /// indeterminate.
        /// </summary>
        public IDictionary<Guid, CostScheduleItemCalculationContextReference<IDirectCostScheduleItem, IDirectCostScheduleItemCalculationResult>> ItemReferencesById { get; }

        /// <summary>
        /// Gets or sets the user column values for each user column (top level key) keyed by the item id .
        /// </summary>
        public IDictionary<string, Dictionary<Guid, string>> UserColumnValues
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the action descriptions for the actions performed during this calculation.
        /// </summary>
        public IList<string> Actions
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the ID of the project being calculated.
        /// </summary>
        public Guid ProjectId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets whether the calculation should include unfinished cost schedule items.
        /// </summary>
        public bool CalculateUnfinishedItems
        {
            get;
            private set;
        }

        public ProjectMessageSource ProjectMessageSource => ProjectMessageSource.DirectCostSchedule;

        /// <summary>
        /// Goes to the shared ConcurrentBag, so adding from parallel item calculations needs no
        /// further locking.
        /// </summary>
        public void AddProjectMessage(ProjectMessage message) => projectMessages.Add(message);
    }
}
