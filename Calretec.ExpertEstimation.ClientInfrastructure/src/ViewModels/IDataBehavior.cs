/*
 * Edit-lock contract over Guid record ids: try to begin editing a set of ids, check one record's
 * lock, release locks, end editing and signal refreshes; it also raises property changes and is
 * disposable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels
{
    public interface IDataBehavior: INotifyPropertyChanged, IDisposable
    {
        bool IsCurrentlyEditing { get; }
        Guid[] CurrentEditingIds { get; }
        bool HasLock(Guid recordId);
        void SignalRefreshRequired(IReadOnlyCollection<Guid> ids = null);
        bool TryBeginEditing(IReadOnlyCollection<Guid> ids, bool forceRefresh = false);
        void TryReleaseLocks(IReadOnlyCollection<Guid> ids, bool forceRefresh = false);
        void EndEdit();
    }
}
