/*
 * Creates a DevExpress backstage tab item whose ControlPane holds the given content control, with
 * its caption, key tip, tooltip and data context taken from the arguments.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.ComponentFactories
{
    using System;
    using System.Windows.Controls;
    using DevExpress.Xpf.Ribbon;

    /// <summary>
    ///     Factory for class <see cref="BackstageTabItem" />
    /// </summary>
    public static class BackstageTabItemFactory
    {
        /// <summary>
        /// Every argument must be non-null. Each failed check throws ArgumentNullException naming
        /// that parameter, and the checks run in parameter order, so with several nulls the first
        /// one is reported.
        /// </summary>
        public static BackstageTabItem Create(object dataContext, ContentControl controlPane, string name, string keyTip, string toolTip)
        {
            if (dataContext == null)
            {
                throw new ArgumentNullException(nameof(dataContext));
            }

            if (controlPane == null)
            {
                throw new ArgumentNullException(nameof(controlPane));
            }

            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (keyTip == null)
            {
                throw new ArgumentNullException(nameof(keyTip));
            }

            if (toolTip == null)
            {
                throw new ArgumentNullException(nameof(toolTip));
            }

            // name becomes the tab's Content, that is, its caption text.
            var backpageItem = new BackstageTabItem
            {
                Content = name,
                KeyTip = keyTip,
                DataContext = dataContext,
                ControlPane = controlPane,
                ToolTip = toolTip
            };

            return backpageItem;
        }
    }
}
