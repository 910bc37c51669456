/*
 * Describes the help entry for the Created date field on the Project Properties dates page. Each
 * member returns a fixed value: its text, its identity, its title, its related entries and its
 * help file page.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Dates
{
    public class ProjectPropertiesDatesCreatedSavvyHelpItem : ISavvyHelpItem
    {
        public string Content { get { return ProjectPropertiesDatesSavvyDescriptions.Created; } }
        public SavvyHelpTarget Target { get { return SavvyHelpTarget.ProjectPropertiesDatesCreated; } }
        public SavvyHelpElementType ElementType { get { return SavvyHelpElementType.Field; } }
        public SavvyHelpArea Area { get { return SavvyHelpArea.ProjectProperties; } }

        /// <summary>
        /// The title fills the "{0} {1}:" pattern with the target's description and then the
        /// element type's description, so it always ends with a colon.
        /// </summary>
        public string Title { get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); } }
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // A new list is built on every read and keeps the order written here, so a caller
                // can change the result without affecting later reads. The item's own target is
                // not in the list.
                return new List<SavvyHelpTarget>
                {
                    SavvyHelpTarget.ProjectPropertiesDatesPage,
                    SavvyHelpTarget.ProjectPropertiesDatesModified,
                    SavvyHelpTarget.ProjectPropertiesDatesSubmissionDue,
                    SavvyHelpTarget.ProjectPropertiesDatesSubmitted
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

        public string HelpFilePage
        {
            get
            {
                return "Project_Properties_-_Dates.htm";
            }
        }
    }
}
