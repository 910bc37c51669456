/*
 * Code-behind that runs each drag and drop handler of the data context and starts the result
 * sequence it returns as a Caliburn.Micro coroutine. When the data context changes, the view hands
 * itself to the new manager and takes the data context's lock scope if it has one. SetLockScope
 * can override that value later.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.DragAndDrop;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Views.Quotation.QuotationResources
{
    /// <summary>
    /// The resource lines of a quotation comparison. Its grid's mouse and drag events go to the
    /// view model's drag and drop manager, which is given this view as its grid.
    /// </summary>
    public partial class QuotationComparisonResourcesView : UserControl, IHaveAGrid, IHaveLockScope, IHaveADataContext
    {
        public QuotationComparisonResourcesView()
        {
            InitializeComponent();

            DataContextChanged += OnDataContextChanged;
            // Each lambda reads the data context when the event fires, so events raised while the
            // data context cannot drag and drop do nothing.
            Items.PreviewMouseDown += (s, e) => Run(d => d.OnPreviewMouseDown(e));
            Items.PreviewMouseMove += (s, e) => Run(d => d.OnPreviewMouseMove(e));
            Items.MouseMove += (s, e) => Run(d => d.OnMouseMove(e));
            Items.PreviewDrop += (s, e) => Run(d => d.OnPreviewDrop(e));
            Items.DragOver += (s, e) => Run(d => d.OnDragOver(e));
            Items.DragLeave += (s, e) => Run(d => d.OnDragLeave(e));
            Items.GiveFeedback += (s, e) => Run(d => d.OnGiveFeedback(e));
        }

        public ZoomableGridControl Grid => Items;

        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext is ISupportDragDrop supportDragDrop)
            {
                supportDragDrop.DragDropManager.View = this;
            }

            if (DataContext is IHaveLockScope haveLockScope)
            {
                LockScope = haveLockScope.LockScope;
            }
        }

        /// <summary>
        /// A null sequence from the handler means there is nothing to do. Any other sequence is
        /// started as a coroutine, so each IResult it yields runs in turn after the event handler
        /// returns control.
        /// </summary>
        private void Run(Func<ISupportDragDrop, IEnumerable<IResult>> handler)
        {
            if (DataContext is ISupportDragDrop supportDragDrop)
            {
                var results = handler(supportDragDrop);
                if (results != null)
                {
                    Coroutine.BeginExecute(results.GetEnumerator());
                }
            }
        }
    }
}
