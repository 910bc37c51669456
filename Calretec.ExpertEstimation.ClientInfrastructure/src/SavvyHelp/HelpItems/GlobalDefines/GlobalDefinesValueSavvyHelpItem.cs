/*
 * Supplies the help entry for the value grid column of the global defines area, built entirely
 * from constant targets and descriptions that are evaluated on each property read.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.GlobalDefines
{
    public class GlobalDefinesValueSavvyHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// The text is read from the Value member of the global defines descriptions class.
        /// </summary>
        public string Content => GlobalDefinesSavvyDescriptions.Value;

        public SavvyHelpTarget Target => SavvyHelpTarget.GlobalDefinesValue;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.GlobalDefines;

        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Holds the seven global defines targets other than this one, with the window last,
        /// wrapped in order into a new list per read.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
            new List<SavvyHelpTarget>()
            {
                SavvyHelpTarget.GlobalDefinesIndex,
                SavvyHelpTarget.GlobalDefinesName,
                SavvyHelpTarget.GlobalDefinesDescription,
                SavvyHelpTarget.GlobalDefinesReference,
                SavvyHelpTarget.GlobalDefinesSpreadsheetNamedReference,
                SavvyHelpTarget.GlobalDefinesSpreadsheetValue,
                SavvyHelpTarget.GlobalDefinesWindow,
            }
                .Select(t => new RelatedSavvyHelpTarget(t))
                .ToList();

        public string HelpFilePage => "Global_Defines_Window.htm";
    }
}
