/*
 * Supplies the help entry for the spreading page as a whole rather than one of its fields, through
 * ISavvyHelpItem. All values are fixed and recomputed on each read, and the title and related
 * links come from the target enum in the same way as for the sibling field items.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Spreading
{
    public class ProjectPropertiesSpreadingPageSavvyHelpItem : ISavvyHelpItem
    {
        #region Implementation of ISavvyHelpItem

        public string Content => ProjectPropertiesSpreadingSavvyDescriptions.Page;

        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesSpreadingPage;

        /// <summary>
        /// This is Page rather than Field, so the title's suffix is the Page description, while the
        /// other spreading items use the Field one.
        /// </summary>
        public SavvyHelpElementType ElementType => SavvyHelpElementType.Page;

        public SavvyHelpArea Area => SavvyHelpArea.ProjectProperties;

        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Holds the seven spreading targets other than Page, each wrapped in
        /// RelatedSavvyHelpTarget. Every read produces a new list, so changes a caller makes to it
        /// are not kept.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.ProjectPropertiesSpreadingSellRateRounding,
            SavvyHelpTarget.ProjectPropertiesSpreadingAlwaysRoundUp,
            SavvyHelpTarget.ProjectPropertiesSpreadingSellTotalRounding,
            SavvyHelpTarget.ProjectPropertiesSpreadingMiscloseThreshold,
            SavvyHelpTarget.ProjectPropertiesSpreadingZeroValueTargetSpreadAllocations,
            SavvyHelpTarget.ProjectPropertiesSpreadingRateOnlyItemsUseSameRoundingRules,
            SavvyHelpTarget.ProjectPropertiesSpreadingLockedSellRatesNominatedValuesAreSubjectToRounding
        }.Select(t => new RelatedSavvyHelpTarget(t))
        .ToList();

        public string HelpFilePage => "Project_Properties_-_Spreading.htm";


        #endregion
    }
}
