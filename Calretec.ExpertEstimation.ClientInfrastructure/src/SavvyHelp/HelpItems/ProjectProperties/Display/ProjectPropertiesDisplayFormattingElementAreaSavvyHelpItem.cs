/*
 * Holds the help entry for the Formatting Element Area grid column on the project properties
 * Display page, implemented as a stateless ISavvyHelpItem. Only constants feed its members; Title
 * and RelatedHelpTargets are assembled from them anew each time they are read.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Display
{
    public class ProjectPropertiesDisplayFormattingElementAreaSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get
            {
                return ProjectPropertiesDisplaySavvyDescriptions.FormattingElementArea;
            }
        }

        public SavvyHelpTarget Target
        {
            get
            {
                return SavvyHelpTarget.ProjectPropertiesDisplayFormattingElementArea;
            }
        }

        public SavvyHelpElementType ElementType
        {
            get
            {
                // Marks this entry as a grid column, so Title ends with that element type's
                // description instead of the one used for fields.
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
                // Built from Target and ElementType rather than typed out, so both feed the
                // heading.
                return "{0} {1}:".FormatWith(this.Target.GetDescription(), this.ElementType.GetDescription());
            }
        }
    
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Lists Formatting Elements, Formatting Element, Override, Colour and the Display
                // page, omitting this item's own target; each call returns a separate list.
                return new List<SavvyHelpTarget> { SavvyHelpTarget.ProjectPropertiesDisplayFormattingElements, SavvyHelpTarget.ProjectPropertiesDisplayFormattingElement, SavvyHelpTarget.ProjectPropertiesDisplayOverride, SavvyHelpTarget.ProjectPropertiesDisplayColour, SavvyHelpTarget.ProjectPropertiesDisplayPage }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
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
