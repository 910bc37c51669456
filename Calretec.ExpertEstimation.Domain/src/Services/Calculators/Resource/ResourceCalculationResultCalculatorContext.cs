/*
 * Bundles the inputs a resource result calculation reads (project variables, plus calendar results
 * and templates keyed by Guid) with the message list it writes to. The constructor stores the
 * given references as they are, so messages added here land in the caller's list, and later
 * changes to the dictionaries are seen here.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Resource
{
    public class ResourceCalculationResultCalculatorContext : IResourceCalculationResultCalculatorContext
    {
        public ResourceCalculationResultCalculatorContext(Variables projectVariables,
            Dictionary<System.Guid, ITemplateCalendarCalculationResult> resourceCalendarCalculationResults,
            Dictionary<System.Guid, IResourceCalculationTemplate> resourceCalculationTemplatesById,
            IList<ProjectMessage> resourceResultProjectMessages)
        {
            ProjectVariables = projectVariables;
            ResourceCalendarCalculationResults = resourceCalendarCalculationResults;
            ResourceCalculationTemplatesById = resourceCalculationTemplatesById;
            ResourceResultProjectMessages = resourceResultProjectMessages;
        }

        public Dictionary<System.Guid, ITemplateCalendarCalculationResult> ResourceCalendarCalculationResults { get; }
        public Dictionary<System.Guid, IResourceCalculationTemplate> ResourceCalculationTemplatesById { get; }
        public Variables ProjectVariables { get; }
        public IList<ProjectMessage> ResourceResultProjectMessages { get; }
        /// <summary>
        /// Fixed to Resources, so every message raised through this context reports that source.
        /// </summary>
        public ProjectMessageSource ProjectMessageSource => ProjectMessageSource.Resources;

        /// <summary>
        /// Appends to the list passed to the constructor and adds no checks of its own.
        /// </summary>
        public void AddProjectMessage(ProjectMessage message)
        {
            ResourceResultProjectMessages.Add(message);
        }
    }
}
