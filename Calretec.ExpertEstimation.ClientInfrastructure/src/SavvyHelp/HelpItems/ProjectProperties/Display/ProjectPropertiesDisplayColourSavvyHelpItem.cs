/*
 * Describes the Colour grid column of the project properties Display page as a stateless
 * ISavvyHelpItem. Content, target, element type, area and help page are fixed values, while Title
 * and RelatedHelpTargets are computed from constants on each read.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Display
{
    public class ProjectPropertiesDisplayColourSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get
            {
                return ProjectPropertiesDisplaySavvyDescriptions.Colour;
            }
        }

        public SavvyHelpTarget Target
        {
            get
            {
                return SavvyHelpTarget.ProjectPropertiesDisplayColour;
            }
        }

        public SavvyHelpElementType ElementType
        {
            get
            {
                // GridColumn rather than Field, which also changes the second part that Title
                // takes from ElementType.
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
                return "{0} {1}:".FormatWith(this.Target.GetDescription(), this.ElementType.GetDescription());
            }
        }
    
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Covers the remaining Display entries and the Display page but not Colour; since
                // a new list is made per read, edits by a caller do not carry over.
                return new List<SavvyHelpTarget> { SavvyHelpTarget.ProjectPropertiesDisplayFormattingElements, SavvyHelpTarget.ProjectPropertiesDisplayFormattingElementArea, SavvyHelpTarget.ProjectPropertiesDisplayFormattingElement, SavvyHelpTarget.ProjectPropertiesDisplayOverride, SavvyHelpTarget.ProjectPropertiesDisplayPage }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

        public string HelpFilePage
        {
            get
            {
                // The same page file that the other Display entries return.
                return "Project_Properties_-_Display.htm";
            }
        }
    }
}
