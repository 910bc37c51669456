/*
 * Supplies the help entry for the SellTotalRounding field of the project properties spreading page
 * through ISavvyHelpItem. All properties are computed on read and none is stored, so the item has
 * no state that could drift between reads.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Spreading
{
    public class ProjectPropertiesSpreadingSellTotalRoundingSavvyHelpItem : ISavvyHelpItem
    {
        #region Implementation of ISavvyHelpItem

        /// <summary>
        /// The body text is taken from ProjectPropertiesSpreadingSavvyDescriptions on each read
        /// rather than held by the item.
        /// </summary>
        public string Content => ProjectPropertiesSpreadingSavvyDescriptions.SellTotalRounding;

        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesSpreadingSellTotalRounding;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.Field;

        public SavvyHelpArea Area => SavvyHelpArea.ProjectProperties;

        /// <summary>
        /// Gives "A B:" when the target's description is A and the element type's description is B.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Builds a new list of the seven other spreading targets, with SellTotalRounding excluded,
        /// and wraps each in a RelatedSavvyHelpTarget. Because it is rebuilt on every read, edits
        /// to the returned list never reach this item.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.ProjectPropertiesSpreadingSellRateRounding,
            SavvyHelpTarget.ProjectPropertiesSpreadingAlwaysRoundUp,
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
