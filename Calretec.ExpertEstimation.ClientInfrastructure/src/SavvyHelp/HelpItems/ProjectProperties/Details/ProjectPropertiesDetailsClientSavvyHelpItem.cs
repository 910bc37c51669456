/*
 * Supplies the fixed help entry for the Client field of the project properties Details page
 * through ISavvyHelpItem. Each property returns a constant or a value built from constants, so the
 * object holds no state and its members can be read in any order.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Details
{
    public class ProjectPropertiesDetailsClientSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get
            {
                return ProjectPropertiesDetailsSavvyDescriptions.Client;
            }
        }

        public SavvyHelpTarget Target
        {
            get
            {
                return SavvyHelpTarget.ProjectPropertiesDetailsClient;
            }
        }

        public SavvyHelpElementType ElementType
        {
            get
            {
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
                // Derived from Target and ElementType, so changing either one changes this
                // heading; the two descriptions are joined by a space and followed by a colon.
                return "{0} {1}:".FormatWith(this.Target.GetDescription(), this.ElementType.GetDescription());
            }
        }
    
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Rebuilt on every read, so callers may alter the list freely; it names the other
                // Details entries and the Details page, leaving out this item's own target.
                return new List<SavvyHelpTarget> { SavvyHelpTarget.ProjectPropertiesDetailsProjectName, SavvyHelpTarget.ProjectPropertiesDetailsProjectNameForReporting, SavvyHelpTarget.ProjectPropertiesDetailsTenderNumber, SavvyHelpTarget.ProjectPropertiesDetailsProjectReferenceCode, SavvyHelpTarget.ProjectPropertiesDetailsDescription, SavvyHelpTarget.ProjectPropertiesDetailsProjectStatus, SavvyHelpTarget.ProjectPropertiesDetailsProjectType, SavvyHelpTarget.ProjectPropertiesDetailsPage }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

        public string HelpFilePage
        {
            get
            {
                return "Project_Properties_-_Details.htm";
            }
        }
    }
}
