/*
 * Supplies help for the percent of cost grid column in the user column analysis area. Constants
 * fix what the item targets and where it sits; the title and related targets are derived from them
 * on every access, with nothing cached.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.UserColumnAnalysis
{
    public class UserColumnAnalysisPercentOfCostSavvyHelpItem : ISavvyHelpItem
	{
        public string Content => UserColumnAnalysisSavvyDescriptions.PercentOfCost;

        public SavvyHelpTarget Target => SavvyHelpTarget.UserColumnAnalysisPercentOfCost;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.UserColumnAnalysis;

        /// <summary>
        /// The title text is the target description followed by the element type description,
        /// separated by a space and closed by a colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Leaves out percent of cost itself and keeps the other ten column targets and the window,
        /// eleven in all.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>{
            SavvyHelpTarget.UserColumnAnalysisValue,
            SavvyHelpTarget.UserColumnAnalysisLabour,
            SavvyHelpTarget.UserColumnAnalysisMaterial,
            SavvyHelpTarget.UserColumnAnalysisPlant,
            SavvyHelpTarget.UserColumnAnalysisSubcontract,
            SavvyHelpTarget.UserColumnAnalysisOther,
            SavvyHelpTarget.UserColumnAnalysisCostTotal,
            SavvyHelpTarget.UserColumnAnalysisSellTotal,
            SavvyHelpTarget.UserColumnAnalysisPercentOfSell,
            SavvyHelpTarget.UserColumnAnalysisItemCount,
            SavvyHelpTarget.UserColumnAnalysisWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public string HelpFilePage => "UserDefinedColumnsAnalysis.htm";
    }
}
