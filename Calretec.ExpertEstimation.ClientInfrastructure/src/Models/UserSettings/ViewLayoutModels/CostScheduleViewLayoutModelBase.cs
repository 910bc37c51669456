/*
 * Abstract base for the saved layout of a cost schedule view. It holds grid layout text, an
 * optional font size, unit rate and unit column selections, a tree view layout, a highlight colour
 * and a factor column selection.
 */
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public abstract class CostScheduleViewLayoutModelBase : IViewLayoutModel, IHaveGridViewLayoutModel, IHaveUnitRateColumnsLayoutModel, IHaveUnitColumnsLayoutModel, IHaveFactorColumnsLayoutModel
    {
        protected CostScheduleViewLayoutModelBase()
        {
            // The two selection lists and the tree layout are created up front, so readers can use
            // them without null checks.
            this.UnitRateSelection = new List<string>();
            this.UnitSelection = new List<string>();
            this.TreeViewLayout = new TreeViewLayoutModel();
        }

        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
        public String GridLayout { get; set; }
        /// <summary>
        /// Nullable, so null stands for no saved font size.
        /// </summary>
        public double? GridFontSize { get; set; }
        public List<String> UnitRateSelection { get; set; }
        public List<String> UnitSelection { get; set; }
        public TreeViewLayoutModel TreeViewLayout { get; set; }
        public Color Highlight { get; set; }
        /// <summary>
        /// Unlike the other two lists, this one is not set in the constructor and stays null until
        /// it is assigned.
        /// </summary>
        public List<String> FactorSelection { get; set; }
    }
}
