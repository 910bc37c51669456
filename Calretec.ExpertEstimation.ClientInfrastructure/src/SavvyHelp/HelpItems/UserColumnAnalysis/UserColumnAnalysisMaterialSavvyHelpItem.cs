/*
 * Provides the help item for the material grid column in the user column analysis area. Content
 * comes from the shared descriptions class, while the title and related targets are derived each
 * time they are read rather than stored.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.UserColumnAnalysis
{
    public class UserColumnAnalysisMaterialSavvyHelpItem : ISavvyHelpItem
	{
        public string Content => UserColumnAnalysisSavvyDescriptions.Material;

        public SavvyHelpTarget Target => SavvyHelpTarget.UserColumnAnalysisMaterial;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.UserColumnAnalysis;

        /// <summary>
        /// Through FormatWith, placeholder 0 takes the target description and placeholder 1 takes
        /// the element type description.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Holds eleven entries: all the column targets here except material, plus the analysis
        /// window, in the order shown.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>{
            SavvyHelpTarget.UserColumnAnalysisValue,
            SavvyHelpTarget.UserColumnAnalysisLabour,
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
