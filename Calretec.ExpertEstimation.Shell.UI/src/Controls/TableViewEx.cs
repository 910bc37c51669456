/*
 * Extends the DevExpress table view so that code can open its edit form on demand. It keeps the
 * edit form manager when the base view creates it, and ShowEditForm later calls through that
 * manager. ShowEditForm therefore only works after the manager has been created.
 */
using System;
using System.Windows.Controls;

using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.EditForm;

namespace Calretec.ExpertEstimation.Shell.UI.Controls
{
    public class TableViewEx : TableView
    {
        private IEditFormManager _manager;

        protected override IEditFormManager CreateEditFormManager()
        {
            _manager = base.CreateEditFormManager();
            return _manager;
        }

        /// <summary>
        /// Throws NullReferenceException if the manager has not been created yet, and
        /// InvalidOperationException if it is some other IEditFormManager implementation.
        /// </summary>
        public void ShowEditForm()
        {
            if (_manager is null)
            {
                throw new NullReferenceException($"{nameof(_manager)} was null");
            }

            if (!(_manager is EditFormManager em))
            {
                throw new InvalidOperationException($"IEditFormManager was not of type {typeof(EditFormManager)}.");
            }

            em.ShowEditForm();
        }
    }
}
