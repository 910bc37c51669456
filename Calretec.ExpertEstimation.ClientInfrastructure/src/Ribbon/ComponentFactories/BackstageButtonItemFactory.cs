/*
 * Builds DevExpress backstage button items from a data context, command, caption, image, key tip
 * and tooltip. The shorter overload forwards to the full one with an empty key tip, so both paths
 * share one set of null checks and one construction step.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.ComponentFactories
{
    using System;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using DevExpress.Xpf.Ribbon;

    /// <summary>
    ///     Factory for class <see cref="BackstageButtonItem" />
    /// </summary>
    public static class BackstageButtonItemFactory
    {
        /// <summary>
        /// Callers without a key tip get string.Empty rather than null, which gets past the keyTip
        /// null check in the full overload.
        /// </summary>
        public static BackstageButtonItem Create(object dataContext, ICommand command, string name, BitmapImage bitmapImage, string toolTip)
        {
            return Create(dataContext, command, name, string.Empty, bitmapImage, toolTip);
        }

        public static BackstageButtonItem Create(object dataContext, ICommand command, string name, string keyTip, BitmapImage bitmapImage, string toolTip)
        {
            if (dataContext == null)
            {
                throw new ArgumentNullException(nameof(dataContext));
            }

            if (command == null)
            {
                throw new ArgumentNullException(nameof(command));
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

            // bitmapImage is the one argument that is not null-checked; it is assigned to Glyph as
            // given, and name becomes the button's Content.
            return new BackstageButtonItem
            {
                DataContext = dataContext,
                Command = command,
                Content = name,
                Glyph = bitmapImage,
                ToolTip = toolTip,
                KeyTip = keyTip
            };
        }
    }
}
