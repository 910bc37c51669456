/*
 * Extends the DevExpress lookup editor so its popup grid's current item follows what the user
 * types. Key-up handling picks an exact or first-filtered match, Right at the end of the text
 * completes to the first match, and Up/Down open the popup. Subclasses supply how an item maps to
 * an edit value and display text, how matches are found and which edit strategy is used. On popup
 * close, a Normal close commits the grid's current item or routes typed text to the strategy's
 * ProcessNewValue, while a Cancel close cancels the parent grid's row edit. The
 * OptimisticallySelectMatch setting comes from the Workflow options at construction and again on
 * each options-saved message.
 */
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.LookUp;
using Autofac;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls.LookupEditEx
{
    /// <summary>
    /// Lookup base class that keeps the popup grid's current item in line with the typed text and
    /// supports arrow-key and Tab selection. It takes the saved File › Options › Workflow lookup
    /// options when made and again each time options are saved.
    /// </summary>
    public abstract class LookUpEditEx : LookUpEdit
    {
        /// <summary>
        /// Cached by Grid on first use; the popup grid is looked up only once per instance.
        /// </summary>
        private GridControl _internalGridControl;
        /// <summary>
        /// Kept in a field so the handler lives as long as the lookup does, despite the broker's
        /// weak hold.
        /// </summary>
        private readonly OptionsSavedHandler _optionsSavedHandler;

        protected abstract object GetGridControlCurrentItemEditValue();
        protected abstract string GetGridControlCurrentItemDisplayTextValue();
        protected abstract object GetNewCurrentItemBasedOnDisplayText();
        protected abstract object GetFirstMatchInList();
        protected abstract EditStrategyBase ConstructLookupEditStrategy();

        protected LookUpEditEx()
        {
            PopupClosing += LookUpEditEx_PopupClosing;
            PopupOpened += OnPopupOpened;
            PreviewKeyUp += LookUpEditEx_PreviewKeyUp;            
            StyleSettings = new MouseDownSelectEventLookupEditStyleSettings();
            ValidateOnTextInput = false;
            IsCaseSensitiveSearch = true;
            // Runs in the constructor, so the settings provider must be registered in the
            // container before any lookup is created.
            TakeWorkflowOptions(IoC.Container.Resolve<IUserSettingsProvider>().GetSetting(s => s.Options).WorkflowOptions);
            _optionsSavedHandler = new OptionsSavedHandler(this);
            IoC.Container.Resolve<IClientEventBroker>().Subscribe(_optionsSavedHandler);
        }

        protected virtual void TakeWorkflowOptions(WorkflowOptionsModel options)
        {
            SetValue(OptimisticallySelectMatchProperty, options.OptimisticallySelectMatch);
        }

        /// <summary>
        /// Gives the lookup the Workflow options each time options are saved; the broker holds its
        /// subscribers weakly, so the lookup keeps its handler.
        /// </summary>
        private sealed class OptionsSavedHandler : IHandle<OptionsUpdatedClientMessage>
        {
            private readonly LookUpEditEx _lookup;

            public OptionsSavedHandler(LookUpEditEx lookup)
            {
                _lookup = lookup;
            }

            [HandleOnMainThread]
            public void Handle(OptionsUpdatedClientMessage message)
            {
                _lookup.TakeWorkflowOptions(message.Options.WorkflowOptions);
            }
        }

        protected override bool NeedsKey(Key key, ModifierKeys modifiers)
        {
            // Claiming Left and Right keeps these keys in the editor for caret movement and for
            // the Right-key completion in LookUpEditEx_PreviewKeyUp.
            if (key == Key.Left) return true;

            if (key == Key.Right) return true;

            return base.NeedsKey(key, modifiers);
        }

        protected override void BeforePreviewKeyDown(KeyEventArgs e)
        {
            base.BeforePreviewKeyDown(e);

            // With the popup already open, arrow keys are left to the base and the popup grid.
            if (IsPopupOpen)
            {
                return;
            }

            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                ShowPopup();

                // Focus is moved at Loaded priority so the popup element exists and is laid out
                // before it is focused; the null check covers a popup that did not appear.
                Dispatcher.BeginInvoke(() => PopupElement?.Focus(), DispatcherPriority.Loaded);
                // Marking the key handled stops the base from treating Up/Down as a value change
                // in the closed editor.
                e.Handled = true;
            }
        }

        public static readonly DependencyProperty OptimisticallySelectMatchProperty =
            DependencyProperty.Register(nameof(OptimisticallySelectMatch), typeof(bool), typeof(LookUpEditEx), new PropertyMetadata(false));

        public bool OptimisticallySelectMatch
        {
            get { return (bool) GetValue(OptimisticallySelectMatchProperty); }
            set
            {
                var currentValue = (bool) GetValue(OptimisticallySelectMatchProperty);

                // Skipping equal values avoids raising a change notification that did not happen.
                if (currentValue == value)
                {
                    return;
                }

                SetValue(OptimisticallySelectMatchProperty, value);
                OnPropertyChanged(new DependencyPropertyChangedEventArgs(OptimisticallySelectMatchProperty, currentValue, value));
            }
        }

        protected GridControl Grid => _internalGridControl ?? (_internalGridControl = GetGridControl());

        private void LookUpEditEx_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Up and Down move the grid's current item themselves, so the matching below must not
            // override them.
            if (!IsPopupOpen || e.Key == Key.Down || e.Key == Key.Up)
            {
                return;
            }

            if (Grid.CurrentItem == null || GetGridControlCurrentItemDisplayTextValue() != DisplayText)
            {
                // Completion only applies when the caret is at the end of the text; for example,
                // typing "con" with "Concrete" first in the filtered list, Right selects Concrete
                // and commits its edit value.
                if (e.Key == Key.Right && CaretIndex == DisplayText.Length)
                {
                    Grid.CurrentItem = GetFirstMatchInList();

                    if (Grid.CurrentItem != null)
                    {
                        EditValue = GetGridControlCurrentItemEditValue();
                    }
                }
            }

            // set grid currentItem as close as possible to the typed value
            if (Grid.CurrentItem == null || GetGridControlCurrentItemDisplayTextValue() != DisplayText)
            {
                // With OptimisticallySelectMatch set and non-blank text, the first filtered item
                // is taken; otherwise only an exact match from the subclass is used, which may be
                // null.
                Grid.CurrentItem = OptimisticallySelectMatch && DisplayText.IsNotNullOrWhiteSpace() ? GetFirstMatchInList() : GetNewCurrentItemBasedOnDisplayText();
            }
        }

        protected override void ClosePopupOnClick()
        {
            // A null edit value for the current item means nothing is selected, so the click
            // closes as Cancel and no value is committed.
            var closeMode = GetGridControlCurrentItemEditValue() == null ? PopupCloseMode.Cancel : PopupCloseMode.Normal;

            ClosePopup(closeMode);
        }

        protected override bool ProcessPopupPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Tab && IsPopupOpen)
            {
                // Tab commits the current item through the Normal close path and then still goes
                // to the base, so focus moves on.
                ClosePopup(PopupCloseMode.Normal);
            }

            return base.ProcessPopupPreviewKeyDown(e);
        }

        private void OnPopupOpened(object sender, RoutedEventArgs e)
        {
            // When the popup opens, the grid highlights the item that exactly matches the current
            // text, if any.
            Grid.CurrentItem = GetNewCurrentItemBasedOnDisplayText();
        }

        /// <summary>
        /// Lets callers check after closing whether the user cancelled or committed.
        /// </summary>
        public PopupCloseMode LastCloseMode { get; private set; }

        private void LookUpEditEx_PopupClosing(object sender, ClosePopupEventArgs e)
        {
            LastCloseMode = e.CloseMode;

            var parentGrid = LayoutHelper.FindParentObject<GridControl>(this);

            if (e.CloseMode == PopupCloseMode.Cancel)
            {
                // Cancelling the parent grid's row edit discards the pending cell change; clearing
                // the auto-search text drops the filter the user typed.
                parentGrid?.View.CancelRowEdit();
                LookupEditStrategy.UpdateAutoSearchText(new DevExpress.Xpf.Editors.EditStrategy.ChangeTextItem { Text = string.Empty }, false);
                return;
            }

            var gridControlCurrentItem = GetGridControlCurrentItemEditValue();

            // handle case when GridControl.CurrentItem == null (e.g. user changed the DisplayText so that no matching item can be found in the GridControl)
            // - if DisplayText has content: add as new item 
            // - if nothing was typed, but AutoSearchText of LookupEdit has content: user selected a string to search
            //      -> use AutoSearchText as new item
            if (gridControlCurrentItem == null)
            {
                if (DisplayText.IsNotNullOrWhiteSpace())
                {
                    LookupEditStrategy.ProcessNewValue(DisplayText);
                }
                else if (AutoSearchText.IsNotNullOrWhiteSpace())
                {
                    LookupEditStrategy.ProcessNewValue(AutoSearchText);
                }
                else
                {
                    EditValue = null;
                }
            }
            else
            {
                EditValue = gridControlCurrentItem;
            }

            // Closing the parent grid's editor pushes the new EditValue into the cell once the
            // popup closes.
            parentGrid?.View.CloseEditor();
        }

        /// <summary>
        /// Exposes the base's protected edit strategy, which the code below also uses to process
        /// new values and reset auto-search text.
        /// </summary>
        public LookUpEditStrategy LookupEditStrategy => EditStrategy;

        protected override EditStrategyBase CreateEditStrategy()
        {
            // The base calls this to build the strategy, so subclasses choose their strategy
            // through ConstructLookupEditStrategy.
            return ConstructLookupEditStrategy();
        }

        public void SetNewItem(Guid editValue)
        {
            // Sets the value directly, then closes the parent grid's editor to commit it before
            // the popup closes with Normal.
            SetValue(EditValueProperty, editValue);

            var parentGrid = LayoutHelper.FindParentObject<GridControl>(this);
            parentGrid?.View.CloseEditor();
            ClosePopup(PopupCloseMode.Normal);
        }
    }
}
