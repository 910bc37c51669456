using Caliburn.Micro;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure
{
    /// <summary>
    /// Provides a base class that implements INotifyPropertyChanged and provides IsNotifing property.
    /// </summary>
    public class PropertyChangedBaseEx : PropertyChangedBase
    {
        /// <summary>
        /// Restores the previous value even when callback throws, so nested calls keep the outer
        /// suppression.
        /// </summary>
        protected void SuppressPropertyChanges(Action callback)
        {
            var oldValue = IsNotifying;
            try
            {
                IsNotifying = false;
                callback();
            }
            finally
            {
                IsNotifying = oldValue;
            }
        }
    }
}
