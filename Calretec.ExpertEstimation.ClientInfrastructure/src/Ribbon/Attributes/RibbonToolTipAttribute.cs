namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes
{
    using System;

    /// <summary>
    ///     Marks an action as one that should present a particular tooltip in the ribbon UI
    /// </summary>
    public class RibbonToolTipAttribute : Attribute
    {
        /// <summary>
        /// Holds the tooltip text exactly as given.
        /// </summary>
        public RibbonToolTipAttribute(string toolTip)
        {
            ToolTip = toolTip;
        }

        public string ToolTip { get; set; }
    }
}
