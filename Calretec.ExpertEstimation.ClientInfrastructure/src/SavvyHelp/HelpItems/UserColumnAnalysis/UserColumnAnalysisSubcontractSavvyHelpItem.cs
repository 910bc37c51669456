/*
 * Supplies the help entry for the subcontract grid column of the user column analysis. The area,
 * target, element type and help page are fixed. Content comes from
 * UserColumnAnalysisSavvyDescriptions.Subcontract. Title formats the target and element type
 * descriptions into one heading. RelatedHelpTargets names the sibling analysis columns and the
 * window. Nothing is stored between reads, so each property gives its value without setup.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.UserColumnAnalysis
{
    public class UserColumnAnalysisSubcontractSavvyHelpItem : ISavvyHelpItem
    {
        /// <inheritdoc />
        public string Content
        {
            get
            {
                return UserColumnAnalysisSavvyDescriptions.Subcontract;
            }
        }

        /// <inheritdoc />
        public SavvyHelpTarget Target
        {
            get
            {
                return SavvyHelpTarget.UserColumnAnalysisSubcontract;
            }
        }

        /// <inheritdoc />
        public SavvyHelpElementType ElementType
        {
            get
            {
                return SavvyHelpElementType.GridColumn;
            }
        }

        /// <inheritdoc />
        public SavvyHelpArea Area
        {
            get
            {
                return SavvyHelpArea.UserColumnAnalysis;
            }
        }

        /// <inheritdoc />
        public string Title
        {
            get
            {
                // With Target set to UserColumnAnalysisSubcontract and ElementType set to
                // GridColumn, this yields the subcontract description, a space, the grid column
                // description and a closing colon.
                return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
            }
        }

        /// <inheritdoc />
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // A fresh list of eleven entries is made on every read: each analysis column
                // except Subcontract, plus UserColumnAnalysisWindow. Each one is converted to
                // RelatedSavvyHelpTarget in order, so the position of a target here fixes its
                // position in the result.
                return new List<SavvyHelpTarget>
                {
                    SavvyHelpTarget.UserColumnAnalysisValue,
                    SavvyHelpTarget.UserColumnAnalysisLabour,
                    SavvyHelpTarget.UserColumnAnalysisMaterial,
                    SavvyHelpTarget.UserColumnAnalysisPlant,
                    SavvyHelpTarget.UserColumnAnalysisOther,
                    SavvyHelpTarget.UserColumnAnalysisCostTotal,
                    SavvyHelpTarget.UserColumnAnalysisPercentOfCost,
                    SavvyHelpTarget.UserColumnAnalysisSellTotal,
                    SavvyHelpTarget.UserColumnAnalysisPercentOfSell,
                    SavvyHelpTarget.UserColumnAnalysisItemCount,
                    SavvyHelpTarget.UserColumnAnalysisWindow
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

        /// <inheritdoc />
        public string HelpFilePage
        {
            get
            {
                // The analysis page is shared by the items in this area, not kept per column.
                return "UserDefinedColumnsAnalysis.htm";
            }
        }
    }
}
