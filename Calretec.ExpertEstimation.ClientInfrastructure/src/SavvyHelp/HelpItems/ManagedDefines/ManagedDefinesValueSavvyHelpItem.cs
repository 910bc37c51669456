/*
 * Supplies the help-panel entry for the Value column of the Managed Defines grid. It follows the
 * same shape as the Global Defines column items, but uses the Managed Defines area, description
 * text and help page. All values are recomputed on each read.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ManagedDefines
{
    public class ManagedDefinesValueSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => ManagedDefinesSavvyDescriptions.Value;
        public SavvyHelpTarget Target => SavvyHelpTarget.ManagedDefinesValue;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;
        public SavvyHelpArea Area => SavvyHelpArea.ManagedDefines;

        /// <summary>
        /// Produces the target description, a space, the element-type description and a trailing
        /// colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Lists the other six Managed Defines columns and the Managed Defines window, with Value
        /// excluded. The projection creates a new RelatedSavvyHelpTarget per entry and a new list
        /// per read.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.ManagedDefinesIndex,
            SavvyHelpTarget.ManagedDefinesName,
            SavvyHelpTarget.ManagedDefinesDescription,
            SavvyHelpTarget.ManagedDefinesReference,
            SavvyHelpTarget.ManagedDefinesSpreadsheetNamedReference,
            SavvyHelpTarget.ManagedDefinesSpreadsheetValue,
            SavvyHelpTarget.ManagedDefinesWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public string HelpFilePage => "Managed_Defines_Window.htm";
    }
}
