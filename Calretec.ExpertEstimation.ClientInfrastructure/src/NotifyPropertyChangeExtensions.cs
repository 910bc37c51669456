/*
 * Runs an update with IsNotifying switched off, and optionally refreshes afterward so listeners
 * see one batch change.
 */
using Caliburn.Micro;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure
{
    public static class NotifyPropertyChangeExtensions
    {
        public static void ExecuteWithoutNotification(this INotifyPropertyChangedEx item, Action updateAction)
        {
            if (item == null)
                return;

            item.IsNotifying = false;
            updateAction();
            // Always ends with notifications on, whatever the earlier value.
            item.IsNotifying = true;
        }

        public static void UpdateThenNotify(this INotifyPropertyChangedEx item, Action updateAction)
        {
            if (item == null)
                return;

            item.ExecuteWithoutNotification(updateAction);
            item.Refresh();
        }
    }
}
