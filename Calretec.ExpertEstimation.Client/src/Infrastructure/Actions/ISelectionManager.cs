/*
 * Contract for selecting items and focusing a column. Items can be chosen by one id or several,
 * each optionally with a focused item, or by name, or by taking the first item. It is disposable
 * and carries a lock scope.
 */
#nullable enable

using System;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Actions
{
    public interface ISelectionManager : IDisposable, IHaveLockScope
    {
        void SetSelection(Guid id, IIdentifiable? focusedItem);
        void SetSelection(Guid id);
        void SetSelection(Guid[] ids, IIdentifiable? focusedItem);
        void SetSelection(Guid[] ids);
        void SelectFirstItem();
        void SetSelection(string name);
        void SetFocusedColumn(string name);
    }
}
