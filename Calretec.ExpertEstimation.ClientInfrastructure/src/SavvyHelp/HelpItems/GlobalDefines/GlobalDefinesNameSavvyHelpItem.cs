/*
 * Supplies the help-panel entry for the Name column of the Global Defines grid. Each property is
 * an expression body returning a constant or a value built from constants. Reading any property
 * has no side effects, and the same item can be read any number of times.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.GlobalDefines
{
    public class GlobalDefinesNameSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => GlobalDefinesSavvyDescriptions.Name;
        public SavvyHelpTarget Target => SavvyHelpTarget.GlobalDefinesName;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.GlobalDefines;
        /// <summary>
        /// Formats as target description, then element description, then a colon, so it matches the
        /// other Global Defines column headings.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Links to the remaining six Global Defines columns and the window, with Name itself
        /// excluded. The list is recreated on each read, so callers own what they get.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.GlobalDefinesIndex,
            SavvyHelpTarget.GlobalDefinesValue,
            SavvyHelpTarget.GlobalDefinesDescription,
            SavvyHelpTarget.GlobalDefinesReference,
            SavvyHelpTarget.GlobalDefinesSpreadsheetNamedReference,
            SavvyHelpTarget.GlobalDefinesSpreadsheetValue,
            SavvyHelpTarget.GlobalDefinesWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
        
        public string HelpFilePage => "Global_Defines_Window.htm";
    }
}
