/*
 * Supplies the help entry for the item count grid column of the user column analysis. It follows
 * the same pattern as its sibling column items: fixed content, target, type and area, a formatted
 * title and a related-target list.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.UserColumnAnalysis
{
    public class UserColumnAnalysisItemCountSavvyHelpItem : ISavvyHelpItem
	{
        public string Content => UserColumnAnalysisSavvyDescriptions.NumberOfItems;

        public SavvyHelpTarget Target => SavvyHelpTarget.UserColumnAnalysisItemCount;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.UserColumnAnalysis;

        /// <summary>
        /// The title is the target description, a space, the element type description and a colon,
        /// evaluated each time it is read.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Eleven targets, omitting item count itself and keeping cost total; a fresh list is
        /// produced on each access.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>{
            SavvyHelpTarget.UserColumnAnalysisValue,
            SavvyHelpTarget.UserColumnAnalysisLabour,
            SavvyHelpTarget.UserColumnAnalysisMaterial,
            SavvyHelpTarget.UserColumnAnalysisPlant,
            SavvyHelpTarget.UserColumnAnalysisSubcontract,
            SavvyHelpTarget.UserColumnAnalysisOther,
            SavvyHelpTarget.UserColumnAnalysisCostTotal,
            SavvyHelpTarget.UserColumnAnalysisPercentOfCost,
            SavvyHelpTarget.UserColumnAnalysisSellTotal,
            SavvyHelpTarget.UserColumnAnalysisPercentOfSell,
            SavvyHelpTarget.UserColumnAnalysisWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public string HelpFilePage => "UserDefinedColumnsAnalysis.htm";
    }
}
