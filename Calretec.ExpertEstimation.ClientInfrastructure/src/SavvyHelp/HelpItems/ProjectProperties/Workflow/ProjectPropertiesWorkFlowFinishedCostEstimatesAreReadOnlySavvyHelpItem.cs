/*
 * Defines the help entry for the workflow field that makes finished cost estimates read-only,
 * shown as a Field in the project properties area. Content comes from the workflow descriptions,
 * and Title is formatted as "<target description> <element type description>:". RelatedHelpTargets
 * lists the workflow page and the check cost estimates field.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Workflow
{
    public class ProjectPropertiesWorkFlowFinishedCostEstimatesAreReadOnlySavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get { return ProjectPropertiesWorkflowSavvyDescriptions.ProjectPropertiesWorkflowFinishedCostEstimatesReadOnly; }
        }
        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesWorkflowFinishedCostEstimatesReadOnly;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.Field;
        public SavvyHelpArea Area => SavvyHelpArea.ProjectProperties;
        public string Title
        {
            get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
        }
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Mirrors the related list of the check cost estimates entry, with the page first
                // and the other field second. Each access wraps the targets in a fresh list.
                return new List<SavvyHelpTarget>()
                {
                    SavvyHelpTarget.ProjectPropertiesWorkflowPage,
                    SavvyHelpTarget.ProjectPropertiesWorkflowCheckCostEstimatesReadOnly
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }
        public string HelpFilePage { get; } = string.Empty;
    }
}
