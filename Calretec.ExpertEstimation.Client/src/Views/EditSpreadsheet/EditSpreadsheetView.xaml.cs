/*
 * Code-behind for the spreadsheet editing view, which carries a lock scope and exposes its
 * DevExpress spreadsheet control. The lock scope comes from the DataContext on each load, or can
 * be set directly.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure;

namespace Calretec.ExpertEstimation.Client.Views.EditSpreadsheet
{
    public partial class EditSpreadsheetView : UserControl, IHaveLockScope
    {
        public EditSpreadsheetView()
        {
            InitializeComponent();
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // DataContext must be non-null and implement IHaveLockScope at load time, or this line
            // throws. Any value set earlier through SetLockScope is overwritten here.
            LockScope = ((IHaveLockScope) DataContext).LockScope;
        }

        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        /// <summary>
        /// Exposes the spreadsheet control named in XAML to outside code.
        /// </summary>
        public DevExpress.Xpf.Spreadsheet.SpreadsheetControl Spreadsheet
        {
            get { return _spreadSheet; }
        }
    }
}
