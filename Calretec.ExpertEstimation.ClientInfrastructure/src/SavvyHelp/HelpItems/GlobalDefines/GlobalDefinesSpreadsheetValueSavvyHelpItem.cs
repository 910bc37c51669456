/*
 * Describes the help entry for the spreadsheet value grid column of the global defines area. Every
 * property returns a constant or a value built when read, so the object holds no state.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.GlobalDefines
{
    public class GlobalDefinesSpreadsheetValueSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => GlobalDefinesSavvyDescriptions.NamedCellValue;

        public SavvyHelpTarget Target => SavvyHelpTarget.GlobalDefinesSpreadsheetValue;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.GlobalDefines;

        /// <summary>
        /// Produces "&lt;target description&gt; &lt;element type description&gt;:" from the two
        /// enum descriptions.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Holds seven targets: the other global defines targets, including the named reference,
        /// with the window last. A fresh list is built on each read.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
            new List<SavvyHelpTarget>()
            {
                SavvyHelpTarget.GlobalDefinesIndex,
                SavvyHelpTarget.GlobalDefinesName,
                SavvyHelpTarget.GlobalDefinesValue,
                SavvyHelpTarget.GlobalDefinesDescription,
                SavvyHelpTarget.GlobalDefinesReference,
                SavvyHelpTarget.GlobalDefinesSpreadsheetNamedReference,
                SavvyHelpTarget.GlobalDefinesWindow,
            }
                .Select(t => new RelatedSavvyHelpTarget(t))
                .ToList();

        /// <summary>
        /// Shares the global defines help page.
        /// </summary>
        public string HelpFilePage => "Global_Defines_Window.htm";
    }
}
