using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Dates
{
    /// <summary>
    /// Savvy help item for the Submitted field on the Project Properties Dates page. 
    /// </summary>
    public class ProjectPropertiesDatesSubmittedSavvyHelpItem : ISavvyHelpItem
    {
        /// <inheritdoc />
        public string Content => ProjectPropertiesDatesSavvyDescriptions.SubmittedDate;

        /// <inheritdoc />
        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesDatesSubmitted;

        /// <inheritdoc />
        public SavvyHelpElementType ElementType => SavvyHelpElementType.Field;

        /// <inheritdoc />
        public SavvyHelpArea Area => SavvyHelpArea.ProjectProperties;

        /// <inheritdoc />
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <inheritdoc />
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>()
        {
            SavvyHelpTarget.ProjectPropertiesDatesPage,
            SavvyHelpTarget.ProjectPropertiesDatesCreated,
            SavvyHelpTarget.ProjectPropertiesDatesModified,
            SavvyHelpTarget.ProjectPropertiesDatesSubmissionDue
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        /// <inheritdoc />
        public string HelpFilePage => "Project_Properties_-_Dates.htm";
    }
}
