using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Domain.CalculationContexts
{
    /// <summary>
    /// Schedule-wide state shared by all spread item contexts of one direct cost schedule
    /// calculation.
    /// </summary>
    public class DirectCostScheduleSpreadCalculationContext : IDirectCostScheduleSpreadCalculationContext
    {
        public DirectCostScheduleSpreadCalculationContext(
            GlobalVariables globalVariables,
            GlobalVariables takeOffVariables,
            IDictionary<Guid, IDirectScheduleItemForSpreadCalculations> itemsById,
            IDictionary<Guid, IDirectCostScheduleItemSpreadResult> allLineSpreadResultsById,
            IDictionary<string, Dictionary<Guid, string>> userColumnValues)
        {
            // Combines global and take-off variables into one lookup, as the direct schedule
            // context does.
            this.Variables = new Variables(globalVariables, takeOffVariables: takeOffVariables);
            this.ItemsById = itemsById;
            this.AllLineSpreadResultsById = allLineSpreadResultsById;

            this.UserColumnValues = userColumnValues;
            // Each spread context owns a new plain List for its messages, which is not
            // thread-safe, unlike the shared bag in the direct schedule context.
            this.ProjectMessages = new List<ProjectMessage>();

            this.Actions = new List<string>();
        }

        /// <summary>
        /// Gets the variables available at this point in the calculation.
        /// </summary>
        public Variables Variables
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the Dictionary of Resources available to this point in the calculation.
        /// </summary>
        public IDictionary<Guid, IDirectScheduleItemForSpreadCalculations> ItemsById
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the direct schedule item resource spread result for the entire direct cost schedule.
        /// </summary>
        public IDictionary<Guid, IDirectCostScheduleItemSpreadResult> AllLineSpreadResultsById
        {
            get;
            private set;
        }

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

        public IList<ProjectMessage> ProjectMessages { get; }

        public ProjectMessageSource ProjectMessageSource => ProjectMessageSource.DirectCostSchedule;

        /// <summary>
        /// Messages stay in this context's own list; nothing here passes them on to a caller.
        /// </summary>
        public void AddProjectMessage(ProjectMessage message) => ProjectMessages.Add(message);
    }
}
