/*
 * Code-behind for the quote lines view: it exposes its grid and keeps a lock scope, set by
 * SetLockScope or taken from the data context, whichever runs last.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Views.Quotation.QuotationComparisonQuote
{
    /// <summary>
    /// The quote lines of one quoter of a quotation comparison.
    /// </summary>
    public partial class QuotationComparisonQuoteView : UserControl, IHaveAGrid, IHaveLockScope
    {
        public QuotationComparisonQuoteView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        public ZoomableGridControl Grid => Items;

        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A data context without its own lock scope leaves the previously stored value as it
            // is.
            if (DataContext is IHaveLockScope haveLockScope)
            {
                LockScope = haveLockScope.LockScope;
            }
        }
    }
}
