/*
 * Supplies the fixed help entry for the Description field on the project properties Details page
 * via ISavvyHelpItem. No member keeps state: the content text, target, element type, area and help
 * page are constants, and the title and related list are rebuilt from constants each time they are
 * read.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Details
{
    public class ProjectPropertiesDetailsDescriptionSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get
            {
                return ProjectPropertiesDetailsSavvyDescriptions.Description;
            }
        }

        public SavvyHelpTarget Target
        {
            get
            {
                return SavvyHelpTarget.ProjectPropertiesDetailsDescription;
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
                // Uses this item's Target and ElementType, so the heading follows any change to
                // either; the result is their two descriptions with a space between and a trailing
                // colon.
                return "{0} {1}:".FormatWith(this.Target.GetDescription(), this.ElementType.GetDescription());
            }
        }
    
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Names the other Details fields and the Details page, but not Description itself;
                // each read wraps them in fresh RelatedSavvyHelpTarget objects inside a new list.
                return new List<SavvyHelpTarget> { SavvyHelpTarget.ProjectPropertiesDetailsProjectName, SavvyHelpTarget.ProjectPropertiesDetailsProjectNameForReporting, SavvyHelpTarget.ProjectPropertiesDetailsTenderNumber, SavvyHelpTarget.ProjectPropertiesDetailsClient, SavvyHelpTarget.ProjectPropertiesDetailsProjectReferenceCode, SavvyHelpTarget.ProjectPropertiesDetailsProjectStatus, SavvyHelpTarget.ProjectPropertiesDetailsProjectType, SavvyHelpTarget.ProjectPropertiesDetailsPage }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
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
