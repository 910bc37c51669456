/*
 * Defines the help entry for the workflow page of project properties, as a Page element. Content
 * reads the page text from the workflow descriptions, and Title is formatted from the Target and
 * ElementType descriptions. RelatedHelpTargets points to the two read-only cost estimate fields,
 * and each of those fields points back to this page.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Workflow
{
    public class ProjectPropertiesWorkflowPageSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get { return ProjectPropertiesWorkflowSavvyDescriptions.Page; }
        }
        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesWorkflowPage;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.Page;
        public SavvyHelpArea Area => SavvyHelpArea.ProjectProperties;
        public string Title
        {
            get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
        }
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // The check cost estimates field comes first and the finished cost estimates field
                // second, wrapped in that order. Every get builds a new list.
                return new List<SavvyHelpTarget>()
                {
                    SavvyHelpTarget.ProjectPropertiesWorkflowCheckCostEstimatesReadOnly,
                    SavvyHelpTarget.ProjectPropertiesWorkflowFinishedCostEstimatesReadOnly
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }
        public string HelpFilePage { get; } = string.Empty;
    }
}
