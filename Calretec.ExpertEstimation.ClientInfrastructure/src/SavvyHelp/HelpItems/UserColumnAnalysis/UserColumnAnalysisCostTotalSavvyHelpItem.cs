/*
 * Supplies the help entry for the cost total grid column in the user column analysis area. Every
 * member is computed on read from constants or enum values, so instances hold no state.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.UserColumnAnalysis
{
    public class UserColumnAnalysisCostTotalSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => UserColumnAnalysisSavvyDescriptions.CostTotal;

        public SavvyHelpTarget Target => SavvyHelpTarget.UserColumnAnalysisCostTotal;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.UserColumnAnalysis;

        /// <summary>
        /// Joins the target's description and the element type's description with a space and ends
        /// with a colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Lists eleven neighbouring column targets but not this item's own. The list is rebuilt,
        /// and each enum value wrapped anew, on every read, so later readers do not see changes a
        /// caller makes to it.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>{
            SavvyHelpTarget.UserColumnAnalysisValue,
            SavvyHelpTarget.UserColumnAnalysisLabour,
            SavvyHelpTarget.UserColumnAnalysisMaterial,
            SavvyHelpTarget.UserColumnAnalysisPlant,
            SavvyHelpTarget.UserColumnAnalysisSubcontract,
            SavvyHelpTarget.UserColumnAnalysisOther,
            SavvyHelpTarget.UserColumnAnalysisPercentOfCost,
            SavvyHelpTarget.UserColumnAnalysisSellTotal,
            SavvyHelpTarget.UserColumnAnalysisPercentOfSell,
            SavvyHelpTarget.UserColumnAnalysisItemCount,
            SavvyHelpTarget.UserColumnAnalysisWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public string HelpFilePage => "UserDefinedColumnsAnalysis.htm";
    }
}
