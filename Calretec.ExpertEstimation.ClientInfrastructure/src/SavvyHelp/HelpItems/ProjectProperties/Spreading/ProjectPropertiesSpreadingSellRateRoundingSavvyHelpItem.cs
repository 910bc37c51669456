/*
 * Supplies the help entry for the SellRateRounding field of the spreading page via ISavvyHelpItem.
 * Content, Title and RelatedHelpTargets are all evaluated on each read, and no state is kept
 * between calls.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Spreading
{
    public class ProjectPropertiesSpreadingSellRateRoundingSavvyHelpItem : ISavvyHelpItem
    {
        #region Implementation of ISavvyHelpItem

        public string Content => ProjectPropertiesSpreadingSavvyDescriptions.SellRateRounding;

        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesSpreadingSellRateRounding;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.Field;

        public SavvyHelpArea Area => SavvyHelpArea.ProjectProperties;

        /// <summary>
        /// Joins the target description and the element type description with a space and ends with
        /// a colon, so descriptions A and B yield "A B:".
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Seven related targets, all spreading-page entries other than SellRateRounding. Select
        /// wraps each in a RelatedSavvyHelpTarget, and ToList makes a new list on every read, so
        /// each caller gets its own list.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.ProjectPropertiesSpreadingAlwaysRoundUp,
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
