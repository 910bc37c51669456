/*
 * Supplies the help entry for the percent-of-sell grid column in the user column analysis area.
 * Content reads its text from UserColumnAnalysisSavvyDescriptions, and Title is composed from the
 * descriptions of Target and ElementType. The remaining getters return constants. The
 * related-target list names the other analysis columns and the analysis window. No fields are
 * kept, so each property is worked out afresh whenever it is read.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.UserColumnAnalysis
{
    public class UserColumnAnalysisPercentOfSellSavvyHelpItem : ISavvyHelpItem
    {
        /// <inheritdoc />
        public string Content
        {
            get
            {
                return UserColumnAnalysisSavvyDescriptions.PercentOfSell;
            }
        }

        /// <inheritdoc />
        public SavvyHelpTarget Target
        {
            get
            {
                return SavvyHelpTarget.UserColumnAnalysisPercentOfSell;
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
                // Because Target is UserColumnAnalysisPercentOfSell and ElementType is GridColumn,
                // the title is the percent-of-sell description, a space, the grid column
                // description, and a trailing colon.
                return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
            }
        }

        /// <inheritdoc />
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Each read returns a fresh list of eleven related targets in the order written.
                // PercentOfSell itself is omitted, so the entry never links to itself. Adding a
                // new analysis column means adding it here and in the sibling items.
                return new List<SavvyHelpTarget>
                {
                    SavvyHelpTarget.UserColumnAnalysisValue,
                    SavvyHelpTarget.UserColumnAnalysisLabour,
                    SavvyHelpTarget.UserColumnAnalysisMaterial,
                    SavvyHelpTarget.UserColumnAnalysisPlant,
                    SavvyHelpTarget.UserColumnAnalysisSubcontract,
                    SavvyHelpTarget.UserColumnAnalysisOther,
                    SavvyHelpTarget.UserColumnAnalysisCostTotal,
                    SavvyHelpTarget.UserColumnAnalysisPercentOfCost,
                    SavvyHelpTarget.UserColumnAnalysisSellTotal,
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
                // The Plant, SellTotal, Subcontract, Value and Window items return this same page,
                // so renaming it means changing every one of them.
                return "UserDefinedColumnsAnalysis.htm";
            }
        }
    }
}
