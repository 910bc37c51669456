/*
 * Holds the shared state for calculating one resource calculation sheet: variables, parent code,
 * calendar totals, all sheet lines, the line formula executor and the message list. Its own logic
 * only stores these values, names the resource calculation sheet as the message source, and
 * appends messages to the list it was given. Callers that keep that list see every message added
 * through this context.
 */
namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    using System;
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.Calculations.Calculators;
    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
    using Calretec.ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.ProjectMessageTypes;

    public class ResourceCalculationSheetCalculationContext : IResourceCalculationSheetCalculationContext
    {
        public ResourceCalculationSheetCalculationContext(
            Guid contextId,
            Variables variables,
            string parentCode,
            ITemplateCalendarCalculatedTotals calendarTotals,
            IEnumerable<IResourceCalculationSheetLineCalculationResult> allLines,
            IResourceCalculationSheetLineFormulaExecutor lineFormulaExecutor,
            IList<ProjectMessage> projectMessages,
            decimal baseRate = 1)
        {
            // The context id is exposed under the name TemplateId.
            this.TemplateId = contextId;
            this.Variables = variables;
            this.ParentCode = parentCode;
            this.CalendarTotals = calendarTotals;
            this.AllLines = allLines;
            this.LineFormulaExecutor = lineFormulaExecutor;
            this.ProjectMessages = projectMessages;

            // BaseRate is 1 unless the caller passes another value. It stays settable after
            // construction.
            this.BaseRate = baseRate;
        }

        public Guid TemplateId { get; }

        public Variables Variables { get; }

        public IResourceCalculationSheetLineFormulaExecutor LineFormulaExecutor { get; set; }

        public string ParentCode { get; }

        public ITemplateCalendarCalculatedTotals CalendarTotals { get; set; }

        public IEnumerable<IResourceCalculationSheetLineCalculationResult> AllLines { get; }

        public IList<ProjectMessage> ProjectMessages { get;}

        public decimal BaseRate { get; set; }

        /// <summary>
        /// This source is fixed and does not depend on any constructor argument.
        /// </summary>
        public ProjectMessageSource ProjectMessageSource => ProjectMessageSource.ResourceCalculationSheet;

        public void AddProjectMessage(ProjectMessage message)
        {
            // The message goes into the list passed to the constructor; the shown code makes no
            // copy of it.
            this.ProjectMessages.Add(message);
        }
    }
}
