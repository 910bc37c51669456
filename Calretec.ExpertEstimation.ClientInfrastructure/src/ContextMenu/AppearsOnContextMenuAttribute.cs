using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ContextMenu
{
    /// <summary>
    /// Marks a property as also listed on a context menu; with the default argument it still shows
    /// in the property grid as well.
    /// </summary>
    public class AppearsOnContextMenuAttribute : Attribute
    {
        /// <summary>
        /// When OnlyOnContextMenu is false, the impacted PropertyValue shows on both context menu and property grid
        /// When OnlyOnContextMenu is true, the impacted PropertyValue shows on context menu only
        /// </summary>
        public bool OnlyOnContextMenu { get; }

        public AppearsOnContextMenuAttribute(bool onlyOnContextMenu = false)
        {
            OnlyOnContextMenu = onlyOnContextMenu;
        }
    }
}
