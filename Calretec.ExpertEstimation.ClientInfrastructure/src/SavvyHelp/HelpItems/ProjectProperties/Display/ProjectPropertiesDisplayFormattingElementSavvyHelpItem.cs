/*
 * Provides the help entry for the Formatting Element grid column on the project properties Display
 * page as an ISavvyHelpItem with no stored state. Each member returns a constant or, for Title and
 * RelatedHelpTargets, a value recomputed from constants on each read.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Display
{
    public class ProjectPropertiesDisplayFormattingElementSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get
            {
                return ProjectPropertiesDisplaySavvyDescriptions.FormattingElement;
            }
        }

        public SavvyHelpTarget Target
        {
            get
            {
                return SavvyHelpTarget.ProjectPropertiesDisplayFormattingElement;
            }
        }

        public SavvyHelpElementType ElementType
        {
            get
            {
                return SavvyHelpElementType.GridColumn;
            }
        }

        public SavvyHelpArea Area
        {
            get
            {
                return SavvyHelpArea.ProjectProperties;
            }
        }

        public string Title
        {
            get
            {
                // Formatting the descriptions of Target and ElementType here keeps the heading in
                // step with those two properties.
                return "{0} {1}:".FormatWith(this.Target.GetDescription(), this.ElementType.GetDescription());
            }
        }
    
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Points to the other four Display entries and the Display page, not to this
                // target; a fresh list per call keeps one caller's changes from reaching another.
                return new List<SavvyHelpTarget> { SavvyHelpTarget.ProjectPropertiesDisplayFormattingElements, SavvyHelpTarget.ProjectPropertiesDisplayFormattingElementArea, SavvyHelpTarget.ProjectPropertiesDisplayOverride, SavvyHelpTarget.ProjectPropertiesDisplayColour, SavvyHelpTarget.ProjectPropertiesDisplayPage }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

        public string HelpFilePage
        {
            get
            {
                // Matches the page the other Display items open.
                return "Project_Properties_-_Display.htm";
            }
        }
    }
}
