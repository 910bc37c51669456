/*
 * Defines the help entry for the workflow field that makes checked cost estimates read-only,
 * placed in the project properties area as a Field. Content reads its text from the workflow
 * descriptions. Title is formatted from the Target and ElementType descriptions.
 * RelatedHelpTargets points to the workflow page and to the matching finished cost estimates
 * field.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Workflow
{
    public class ProjectPropertiesWorkFlowCheckCostEstimatesAreReadOnlySavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get { return ProjectPropertiesWorkflowSavvyDescriptions.ProjectPropertiesWorkflowCheckCostEstimatesReadOnly; }
        }
        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesWorkflowCheckCostEstimatesReadOnly;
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
                // The workflow page and the finished cost estimates field list this field among
                // their related targets. A new list is built on every get.
                return new List<SavvyHelpTarget>()
                {
                    SavvyHelpTarget.ProjectPropertiesWorkflowPage,
                    SavvyHelpTarget.ProjectPropertiesWorkflowFinishedCostEstimatesReadOnly
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }
        public string HelpFilePage { get; } = string.Empty;
    }
}
