/*
 * Defines the help entry for the Formatting Elements field on the project properties Display page
 * as a stateless ISavvyHelpItem. Its values are constants, except Title and RelatedHelpTargets,
 * which are rebuilt from constants whenever they are read.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Display
{
    public class ProjectPropertiesDisplayFormattingElementsSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get
            {
                return ProjectPropertiesDisplaySavvyDescriptions.FormattingElements;
            }
        }

        public SavvyHelpTarget Target
        {
            get
            {
                return SavvyHelpTarget.ProjectPropertiesDisplayFormattingElements;
            }
        }

        public SavvyHelpElementType ElementType
        {
            get
            {
                // Field, unlike the grid-column entries such as Colour and Override, so Title ends
                // with the field description.
                return SavvyHelpElementType.Field;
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
                // Reads Target and ElementType instead of fixed text, so the heading tracks both.
                return "{0} {1}:".FormatWith(this.Target.GetDescription(), this.ElementType.GetDescription());
            }
        }
    
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Names Formatting Element Area, Formatting Element, Override, Colour and the
                // Display page; this target is omitted and every read yields a new list.
                return new List<SavvyHelpTarget> { SavvyHelpTarget.ProjectPropertiesDisplayFormattingElementArea, SavvyHelpTarget.ProjectPropertiesDisplayFormattingElement, SavvyHelpTarget.ProjectPropertiesDisplayOverride, SavvyHelpTarget.ProjectPropertiesDisplayColour, SavvyHelpTarget.ProjectPropertiesDisplayPage }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

        public string HelpFilePage
        {
            get
            {
                return "Project_Properties_-_Display.htm";
            }
        }
    }
}
