using System.Windows;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels
{
    /// <summary>
    /// Used to broadcast a call to a property getter to see contained objects if their data has changed and the
    /// view should refresh.
    /// </summary>
    public interface IRefreshItemProperties
    {
        /// <summary>
        /// Called on each contained item so bound views re-read property getters whose values may
        /// have changed.
        /// </summary>
        void RefreshItemProperties();
    }
}
