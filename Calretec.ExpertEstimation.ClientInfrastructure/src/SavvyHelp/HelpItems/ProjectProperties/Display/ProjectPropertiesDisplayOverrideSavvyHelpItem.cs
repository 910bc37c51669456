/*
 * Gives the help entry for the Override grid column on the project properties Display page through
 * ISavvyHelpItem. The object stores nothing: content, target, element type, area and help page are
 * fixed, and Title and the related list are recomputed from constants at each read.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Display
{
    public class ProjectPropertiesDisplayOverrideSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get
            {
                return ProjectPropertiesDisplaySavvyDescriptions.Override;
            }
        }

        public SavvyHelpTarget Target
        {
            get
            {
                return SavvyHelpTarget.ProjectPropertiesDisplayOverride;
            }
        }

        public SavvyHelpElementType ElementType
        {
            get
            {
                // GridColumn, so Title uses that element type's description.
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
                // Composed from Target and ElementType, so the heading changes whenever either
                // property does.
                return "{0} {1}:".FormatWith(this.Target.GetDescription(), this.ElementType.GetDescription());
            }
        }
    
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // References the other Display entries and the page itself, but not Override; the
                // list is newly created each time, so modifying it affects only that caller.
                return new List<SavvyHelpTarget> { SavvyHelpTarget.ProjectPropertiesDisplayFormattingElements, SavvyHelpTarget.ProjectPropertiesDisplayFormattingElementArea, SavvyHelpTarget.ProjectPropertiesDisplayFormattingElement, SavvyHelpTarget.ProjectPropertiesDisplayColour, SavvyHelpTarget.ProjectPropertiesDisplayPage }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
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
