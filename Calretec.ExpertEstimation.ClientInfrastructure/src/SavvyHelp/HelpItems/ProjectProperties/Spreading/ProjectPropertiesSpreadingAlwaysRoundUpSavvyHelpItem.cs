/*
 * Supplies the help entry for the AlwaysRoundUp field of the project properties spreading page as
 * fixed values behind ISavvyHelpItem. No property stores state, and each is worked out again on
 * every read, so callers may read them in any order and as often as they like.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Spreading
{
    public class ProjectPropertiesSpreadingAlwaysRoundUpSavvyHelpItem : ISavvyHelpItem
    {
        #region Implementation of ISavvyHelpItem

        public string Content => ProjectPropertiesSpreadingSavvyDescriptions.AlwaysRoundUp;

        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesSpreadingAlwaysRoundUp;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.Field;

        public SavvyHelpArea Area => SavvyHelpArea.ProjectProperties;

        /// <summary>
        /// Puts the target's description first and the element type's second, so descriptions A and
        /// B give "A B:". Changing ElementType therefore changes the title.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Each read builds a fresh list of the seven other spreading targets, leaving out
        /// AlwaysRoundUp itself. Each target is wrapped in a RelatedSavvyHelpTarget, so edits a
        /// caller makes to the list are not kept here.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.ProjectPropertiesSpreadingSellRateRounding,
            SavvyHelpTarget.ProjectPropertiesSpreadingSellTotalRounding,
            SavvyHelpTarget.ProjectPropertiesSpreadingMiscloseThreshold,
            SavvyHelpTarget.ProjectPropertiesSpreadingPage,
            SavvyHelpTarget.ProjectPropertiesSpreadingZeroValueTargetSpreadAllocations,
            SavvyHelpTarget.ProjectPropertiesSpreadingRateOnlyItemsUseSameRoundingRules,
            SavvyHelpTarget.ProjectPropertiesSpreadingLockedSellRatesNominatedValuesAreSubjectToRounding
        }.Select(t => new RelatedSavvyHelpTarget(t))
        .ToList();

        public string HelpFilePage => "Project_Properties_-_Spreading.htm";

        #endregion
    }
}
