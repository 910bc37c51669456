/*
 * Holds what every Resource Explorer help item shares: the area, the Resource Explorer window as
 * parent, the help page name and a related-target list. Subclasses supply only Content, Target,
 * ElementType and Title. RelatedHelpTargets reads the subclass's Target and leaves that value out
 * of a fixed list of 28 targets, which makes Target the one member the shared list depends on.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ResourceExplorer
{
    public abstract class ResourceExplorerSavvyHelpItemBase : ISavvyHelpItem
    {
        /// <summary>
        /// One static list shared by all items; its order is the order of every related list. It
        /// includes the window target and DragAndDrop.
        /// </summary>
        private static readonly List<SavvyHelpTarget> _allResourceHelpTargets = new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.ResourceExplorerInformation,
            SavvyHelpTarget.ResourceExplorerResourceName,
            SavvyHelpTarget.ResourceExplorerDescription,
            SavvyHelpTarget.ResourceExplorerCode,
            SavvyHelpTarget.ResourceExplorerTypeCategory,
            SavvyHelpTarget.ResourceExplorerState,
            SavvyHelpTarget.ResourceExplorerUnit,
            SavvyHelpTarget.ResourceExplorerAutomaticFormula,
            SavvyHelpTarget.ResourceExplorerSource,
            SavvyHelpTarget.ResourceExplorerBaseRate,
            SavvyHelpTarget.ResourceExplorerCurrency,
            SavvyHelpTarget.ResourceExplorerBaseQuantity,
            SavvyHelpTarget.ResourceExplorerRateAdjustment,
            SavvyHelpTarget.ResourceExplorerCalculatedRate,
            SavvyHelpTarget.ResourceExplorerCarbonProfileAllocations,
            SavvyHelpTarget.ResourceExplorerResourceCalculation,
            SavvyHelpTarget.ResourceExplorerResourceCalculationResult,
            SavvyHelpTarget.ResourceExplorerUseInProject,
            SavvyHelpTarget.ResourceExplorerValueInProject,
            SavvyHelpTarget.ResourceExplorerSubcontractorSupplier,
            SavvyHelpTarget.ResourceExplorerUnitsPerDay,
            SavvyHelpTarget.ResourceExplorerRateLastChanged,
            SavvyHelpTarget.ResourceExplorerComparisonName,
            SavvyHelpTarget.ResourceExplorerBaseRateSpreadsheetNamedReference,
            SavvyHelpTarget.ResourceExplorerBaseRateSpreadsheetValue,
            SavvyHelpTarget.ResourceExplorerWindow,
            SavvyHelpTarget.ResourceExplorerTaxImpost,
            SavvyHelpTarget.DragAndDrop
        };

        public abstract string Content { get; }
        public abstract SavvyHelpTarget Target { get; }
        /// <summary>
        /// Virtual, unlike the other members, so a subclass may override it; otherwise the item
        /// reports the Resource Explorer area.
        /// </summary>
        public virtual SavvyHelpArea Area { get { return SavvyHelpArea.ResourceExplorer; } }
        public abstract SavvyHelpElementType ElementType { get; }
        public abstract string Title { get; }

        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            // Builds a new list on each read, so a caller changing the result does not affect the
            // static list or other items.
            get { return GetRelatedHelpTargets().ToList(); }
        }

        private IEnumerable<RelatedSavvyHelpTarget> GetRelatedHelpTargets()
        {
            foreach (var resourceHelpTarget in _allResourceHelpTargets)
            {
                // Compares by enum value. A target matching one entry yields 27 related targets,
                // and a target not in the list yields all 28.
                if (resourceHelpTarget != Target)
                    yield return new RelatedSavvyHelpTarget(resourceHelpTarget);
            }
        }

        public RelatedSavvyHelpTarget ParentHelpTarget
        {
            // Creates a new object on each read, always for the Resource Explorer window target.
            get { return new RelatedSavvyHelpTarget(SavvyHelpTarget.ResourceExplorerWindow); }
        }

        public string HelpFilePage { get { return "Resource_Explorer_Window.htm"; } }
    }
}
