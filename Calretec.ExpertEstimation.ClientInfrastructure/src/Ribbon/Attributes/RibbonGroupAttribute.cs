namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes
{
    using System;
    using ClientInfrastructure.Ribbon.Enum;

    public class RibbonGroupAttribute : Attribute
    {
        /// <summary>
        /// Order sets the action's position within the given ribbon group.
        /// </summary>
        public RibbonGroupAttribute(RibbonGroup ribbonGroup, int order)
        {
            RibbonGroup = ribbonGroup;
            Order = order;
        }

        /// <summary>
        /// First in its group (order 0).
        /// </summary>
        public RibbonGroupAttribute(RibbonGroup ribbonGroup) : this(ribbonGroup, 0)
        {
        }

        /// <summary>
        /// Placed on the given line of its group; the line is the order.
        /// </summary>
        public RibbonGroupAttribute(RibbonGroup ribbonGroup, RibbonGroupLinePosition linePosition) : this(ribbonGroup, (int)linePosition)
        {
        }

        /// <summary>
        /// First in its group, on the given tab.
        /// </summary>
        public RibbonGroupAttribute(RibbonGroup ribbonGroup, RibbonTab ribbonTab) : this(ribbonGroup, 0)
        {
            RibbonTab = ribbonTab;
        }

        public RibbonGroup RibbonGroup { get; set; }

        /// <summary>
        /// The tab the group is shown on, when the attribute names one.
        /// </summary>
        public RibbonTab? RibbonTab { get; set; }
        public int Order { get; set; }
    }
}
