/*
 * Provides the help entry for the project properties Display page as a whole, as a stateless
 * ISavvyHelpItem. All values are constants, and Title and RelatedHelpTargets are produced from
 * them again on each read.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Display
{
    public class ProjectPropertiesDisplayPageSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get
            {
                return ProjectPropertiesDisplaySavvyDescriptions.Page;
            }
        }

        public SavvyHelpTarget Target
        {
            get
            {
                return SavvyHelpTarget.ProjectPropertiesDisplayPage;
            }
        }

        public SavvyHelpElementType ElementType
        {
            get
            {
                // Page, not Field or GridColumn, which sets the second part of Title for this
                // entry.
                return SavvyHelpElementType.Page;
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
                // Lists the five Display entries, Formatting Elements, Formatting Element Area,
                // Formatting Element, Override and Colour, and leaves out the page target itself;
                // a new list is built per call.
                return new List<SavvyHelpTarget> { SavvyHelpTarget.ProjectPropertiesDisplayFormattingElements, SavvyHelpTarget.ProjectPropertiesDisplayFormattingElementArea, SavvyHelpTarget.ProjectPropertiesDisplayFormattingElement, SavvyHelpTarget.ProjectPropertiesDisplayOverride, SavvyHelpTarget.ProjectPropertiesDisplayColour }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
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
