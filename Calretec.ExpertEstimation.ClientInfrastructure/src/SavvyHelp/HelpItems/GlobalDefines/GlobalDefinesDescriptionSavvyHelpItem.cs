/*
 * Supplies the help-panel entry for the Description column of the Global Defines grid. Content,
 * target, element kind and area are fixed values. The title and the related-target list are built
 * from those values each time they are read, so the class holds no state.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.GlobalDefines
{
    public class GlobalDefinesDescriptionSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => GlobalDefinesSavvyDescriptions.Description;
        public SavvyHelpTarget Target => SavvyHelpTarget.GlobalDefinesDescription;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.GlobalDefines;
        /// <summary>
        /// Joins the target's description and the element type's description with a space and adds
        /// a trailing colon, giving a grid-column heading.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Covers the other six Global Defines columns and the window, and leaves out this item's
        /// own target. The list is rebuilt on every read, so changing it does not affect later
        /// reads.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.GlobalDefinesIndex,
            SavvyHelpTarget.GlobalDefinesName,
            SavvyHelpTarget.GlobalDefinesValue,
            SavvyHelpTarget.GlobalDefinesReference,
            SavvyHelpTarget.GlobalDefinesSpreadsheetNamedReference,
            SavvyHelpTarget.GlobalDefinesSpreadsheetValue,
            SavvyHelpTarget.GlobalDefinesWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public string HelpFilePage => "Global_Defines_Window.htm";
    }
}
