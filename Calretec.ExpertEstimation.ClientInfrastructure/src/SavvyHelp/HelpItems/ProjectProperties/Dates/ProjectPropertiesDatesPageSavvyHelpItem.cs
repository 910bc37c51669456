using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Dates
{
    /// <summary>
    /// Savvy help item for the Dates page on Project Properties. 
    /// </summary>
    public class ProjectPropertiesDatesPageSavvyHelpItem : ISavvyHelpItem
    {
        /// <inheritdoc />
        public string Content => ProjectPropertiesDatesSavvyDescriptions.Page;

        /// <inheritdoc />
        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesDatesPage;

        /// <inheritdoc />
        public SavvyHelpElementType ElementType => SavvyHelpElementType.Page;

        /// <inheritdoc />
        public SavvyHelpArea Area => SavvyHelpArea.ProjectProperties;

        /// <inheritdoc />
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <inheritdoc />
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>()
        {
            SavvyHelpTarget.ProjectPropertiesDatesCreated,
            SavvyHelpTarget.ProjectPropertiesDatesModified,
            SavvyHelpTarget.ProjectPropertiesDatesSubmissionDue,
            SavvyHelpTarget.ProjectPropertiesDatesSubmitted
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        /// <inheritdoc />
        public string HelpFilePage => "Project_Properties_-_Dates.htm";
    }
}
