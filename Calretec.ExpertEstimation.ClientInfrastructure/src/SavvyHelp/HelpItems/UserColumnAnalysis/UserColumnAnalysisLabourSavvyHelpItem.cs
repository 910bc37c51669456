/*
 * Describes the labour grid column for the user column analysis help. Its members hold no fields:
 * each getter returns a constant, an enum value or a value formed from them on demand.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.UserColumnAnalysis
{
    public class UserColumnAnalysisLabourSavvyHelpItem : ISavvyHelpItem
	{
        public string Content => UserColumnAnalysisSavvyDescriptions.Labour;

        public SavvyHelpTarget Target => SavvyHelpTarget.UserColumnAnalysisLabour;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.UserColumnAnalysis;

        /// <summary>
        /// Both descriptions come from the enum values above, so changing Target or ElementType
        /// changes the title too.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Labour is left out of its own related list; the other eleven column and window targets
        /// stay in a fixed order, rebuilt on every access.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>{
            SavvyHelpTarget.UserColumnAnalysisValue,
            SavvyHelpTarget.UserColumnAnalysisMaterial,
            SavvyHelpTarget.UserColumnAnalysisPlant,
            SavvyHelpTarget.UserColumnAnalysisSubcontract,
            SavvyHelpTarget.UserColumnAnalysisOther,
            SavvyHelpTarget.UserColumnAnalysisCostTotal,
            SavvyHelpTarget.UserColumnAnalysisPercentOfCost,
            SavvyHelpTarget.UserColumnAnalysisSellTotal,
            SavvyHelpTarget.UserColumnAnalysisPercentOfSell,
            SavvyHelpTarget.UserColumnAnalysisItemCount,
            SavvyHelpTarget.UserColumnAnalysisWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public string HelpFilePage => "UserDefinedColumnsAnalysis.htm";
    }
}
