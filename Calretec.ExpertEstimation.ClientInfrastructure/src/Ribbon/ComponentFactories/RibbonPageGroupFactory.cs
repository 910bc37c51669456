/*
 * Builds a ribbon page group, using the RibbonPageGroupEx subclass, that holds the given bar items
 * under a caption.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.ComponentFactories
{
    using System;
    using System.Collections.Generic;
    using DevExpress.Xpf.Bars;
    using DevExpress.Xpf.Ribbon;
    using Extensions;

    /// <summary>
    ///     Factory for class <see cref="RibbonPageGroup" />
    /// </summary>
    public static class RibbonPageGroupFactory
    {
        public static RibbonPageGroup Create(string caption, IEnumerable<BarItem> barItemLinks)
        {
            if (barItemLinks == null)
            {
                throw new ArgumentNullException(nameof(barItemLinks));
            }

            var ribbonPageGroup = new RibbonPageGroupEx
            {
                Caption = caption
            };

            // Items are added first, and ListenToItemVisibilityChange is then called on the filled
            // group. caption is not checked and may be null.
            ribbonPageGroup.Items.AddRange(barItemLinks);
            ribbonPageGroup.ListenToItemVisibilityChange();
            return ribbonPageGroup;
        }
    }
}
