/*
 * Lookup editor for IResourceLookupItem rows, keyed by Id and shown by Name. Its text search
 * covers only the columns switched on by seven boolean dependency properties. TakeWorkflowOptions
 * copies all seven from a WorkflowOptionsModel. The editor's strategy reads them each time it
 * builds a display filter, so a changed flag takes effect at the next filter built. Every flag
 * defaults to false, and unlike the matrix and project strategies, this one keeps the base
 * new-value handling.
 */
using System;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.EditStrategy;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.LookUp;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls.LookupEditEx
{
    /// <summary>
    /// Resource lookup whose searched columns are chosen per instance through the
    /// ResourcesFilteredUsing flags, which it takes from the saved Workflow options.
    /// </summary>
    public class ResourceLookupEditEx : LookUpEditEx
    {
        /// <summary>
        /// All seven flags are registered the same way: bool, default false, no change callback.
        /// Their values matter only when the strategy next builds a filter.
        /// </summary>
        public static readonly DependencyProperty ResourcesFilteredUsingNameProperty =
            DependencyProperty.Register(
                nameof(ResourcesFilteredUsingName),
                typeof(bool),
                typeof(ResourceLookupEditEx),
                new PropertyMetadata(false));

        /// <summary>
        /// When true, FolderPath is searched.
        /// </summary>
        public static readonly DependencyProperty ResourcesFilteredUsingFolderPathProperty =
            DependencyProperty.Register(
                nameof(ResourcesFilteredUsingFolderPath),
                typeof(bool),
                typeof(ResourceLookupEditEx),
                new PropertyMetadata(false));

        /// <summary>
        /// When true, Unit is searched.
        /// </summary>
        public static readonly DependencyProperty ResourcesFilteredUsingUnitProperty = DependencyProperty.Register(
            nameof(ResourcesFilteredUsingUnit),
            typeof(bool),
            typeof(ResourceLookupEditEx),
            new PropertyMetadata(false));

        /// <summary>
        /// When true, CalculatedRate is searched through its string form.
        /// </summary>
        public static readonly DependencyProperty ResourcesFilteredUsingCalculatedRateProperty =
            DependencyProperty.Register(
                nameof(ResourcesFilteredUsingCalculatedRate),
                typeof(bool),
                typeof(ResourceLookupEditEx),
                new PropertyMetadata(false));

        /// <summary>
        /// When true, Description is searched.
        /// </summary>
        public static readonly DependencyProperty ResourcesFilteredUsingDescriptionProperty =
            DependencyProperty.Register(
                nameof(ResourcesFilteredUsingDescription),
                typeof(bool),
                typeof(ResourceLookupEditEx),
                new PropertyMetadata(false));

        /// <summary>
        /// When true, Supplier is searched.
        /// </summary>
        public static readonly DependencyProperty ResourcesFilteredUsingSupplierProperty =
            DependencyProperty.Register(
                nameof(ResourcesFilteredUsingSupplier),
                typeof(bool),
                typeof(ResourceLookupEditEx),
                new PropertyMetadata(false));

        /// <summary>
        /// When true, the combined UserDefinedColumnValues column is searched.
        /// </summary>
        public static readonly DependencyProperty ResourcesFilteredUsingUserDefinedColumnsProperty =
            DependencyProperty.Register(
                nameof(ResourcesFilteredUsingUserDefinedColumns),
                typeof(bool),
                typeof(ResourceLookupEditEx),
                new PropertyMetadata(false));

        protected override object GetGridControlCurrentItemEditValue()
        {
            // Reads CurrentItem, not SelectedItem. Null when there is no current resource item.
            var currentItem = GetGridControl().CurrentItem as IResourceLookupItem;
            return currentItem?.Id;
        }

        protected override string GetGridControlCurrentItemDisplayTextValue()
        {
            var currentItem = GetGridControl().CurrentItem as IResourceLookupItem;
            // Null when there is no current resource item, so the display text can be null.
            return currentItem?.Name;
        }

        protected override object GetNewCurrentItemBasedOnDisplayText()
        {
            // Trimmed display text compared with Name, ignoring case; the first match in filtered
            // order wins. Cast throws on a non-resource item.
            return FilteredItems.Cast<IResourceLookupItem>()
                .ToArray()
                .FirstOrDefault(f => f.Name.Equals(DisplayText.Trim(), StringComparison.InvariantCultureIgnoreCase));
        }

        protected override object GetFirstMatchInList()
        {
            // Takes row handle 0 of the grid, not the first of FilteredItems. A null row gives
            // null, and a row of another type makes the cast throw.
            var grid = GetGridControl();
            return (IResourceLookupItem)grid.GetRow(0);
        }

        protected override EditStrategyBase ConstructLookupEditStrategy()
        {
            return new ResourceLookupEditStrategyEx(this);
        }

        /// <summary>
        /// Calls the base first, then writes each flag with SetValue directly, bypassing the
        /// wrappers' equality check and their explicit OnPropertyChanged call.
        /// </summary>
        protected override void TakeWorkflowOptions(WorkflowOptionsModel options)
        {
            base.TakeWorkflowOptions(options);
            SetValue(ResourcesFilteredUsingNameProperty, options.ResourcesFilteredUsingName);
            SetValue(ResourcesFilteredUsingFolderPathProperty, options.ResourcesFilteredUsingFolderPath);
            SetValue(ResourcesFilteredUsingUnitProperty, options.ResourcesFilteredUsingUnit);
            SetValue(ResourcesFilteredUsingCalculatedRateProperty, options.ResourcesFilteredUsingCalculatedRate);
            SetValue(ResourcesFilteredUsingDescriptionProperty, options.ResourcesFilteredUsingDescription);
            SetValue(ResourcesFilteredUsingSupplierProperty, options.ResourcesFilteredUsingSupplier);
            SetValue(ResourcesFilteredUsingUserDefinedColumnsProperty, options.ResourcesFilteredUsingUserDefinedColumns);
        }

        /// <summary>
        /// When true, Name is searched. Every flag wrapper below follows the same steps: read the
        /// old value, return if unchanged, otherwise SetValue and then call OnPropertyChanged with
        /// the old and new values.
        /// </summary>
        public bool ResourcesFilteredUsingName
        {
            get => (bool)GetValue(ResourcesFilteredUsingNameProperty);
            set
            {
                var oldValue = (bool)GetValue(ResourcesFilteredUsingNameProperty);
                if (oldValue == value) return;
                SetValue(ResourcesFilteredUsingNameProperty, value);
                OnPropertyChanged(new DependencyPropertyChangedEventArgs(ResourcesFilteredUsingNameProperty, oldValue,
                    value));
            }
        }

        /// <summary>
        /// Wrapper for the FolderPath search flag.
        /// </summary>
        public bool ResourcesFilteredUsingFolderPath
        {
            get => (bool)GetValue(ResourcesFilteredUsingFolderPathProperty);
            set
            {
                var oldValue = (bool)GetValue(ResourcesFilteredUsingFolderPathProperty);
                if (oldValue == value) return;
                SetValue(ResourcesFilteredUsingFolderPathProperty, value);
                OnPropertyChanged(new DependencyPropertyChangedEventArgs(ResourcesFilteredUsingFolderPathProperty,
                    oldValue, value));
            }
        }

        /// <summary>
        /// Wrapper for the Unit search flag.
        /// </summary>
        public bool ResourcesFilteredUsingUnit
        {
            get => (bool)GetValue(ResourcesFilteredUsingUnitProperty);
            set
            {
                var oldValue = (bool)GetValue(ResourcesFilteredUsingUnitProperty);
                if (oldValue == value) return;
                SetValue(ResourcesFilteredUsingUnitProperty, value);
                OnPropertyChanged(new DependencyPropertyChangedEventArgs(ResourcesFilteredUsingUnitProperty, oldValue,
                    value));
            }
        }

        /// <summary>
        /// Wrapper for the CalculatedRate search flag.
        /// </summary>
        public bool ResourcesFilteredUsingCalculatedRate
        {
            get => (bool)GetValue(ResourcesFilteredUsingCalculatedRateProperty);
            set
            {
                var oldValue = (bool)GetValue(ResourcesFilteredUsingCalculatedRateProperty);
                if (oldValue == value) return;
                SetValue(ResourcesFilteredUsingCalculatedRateProperty, value);
                OnPropertyChanged(new DependencyPropertyChangedEventArgs(ResourcesFilteredUsingCalculatedRateProperty,
                    oldValue, value));
            }
        }

        /// <summary>
        /// Wrapper for the Description search flag.
        /// </summary>
        public bool ResourcesFilteredUsingDescription
        {
            get => (bool)GetValue(ResourcesFilteredUsingDescriptionProperty);
            set
            {
                var oldValue = (bool)GetValue(ResourcesFilteredUsingDescriptionProperty);
                if (oldValue == value) return;
                SetValue(ResourcesFilteredUsingDescriptionProperty, value);
                OnPropertyChanged(new DependencyPropertyChangedEventArgs(ResourcesFilteredUsingDescriptionProperty,
                    oldValue, value));
            }
        }

        /// <summary>
        /// Wrapper for the Supplier search flag.
        /// </summary>
        public bool ResourcesFilteredUsingSupplier
        {
            get => (bool)GetValue(ResourcesFilteredUsingSupplierProperty);
            set
            {
                var oldValue = (bool)GetValue(ResourcesFilteredUsingSupplierProperty);
                if (oldValue == value) return;
                SetValue(ResourcesFilteredUsingSupplierProperty, value);
                OnPropertyChanged(new DependencyPropertyChangedEventArgs(ResourcesFilteredUsingSupplierProperty,
                    oldValue, value));
            }
        }

        /// <summary>
        /// Wrapper for the user-defined columns search flag.
        /// </summary>
        public bool ResourcesFilteredUsingUserDefinedColumns
        {
            get => (bool)GetValue(ResourcesFilteredUsingUserDefinedColumnsProperty);
            set
            {
                var oldValue = (bool)GetValue(ResourcesFilteredUsingUserDefinedColumnsProperty);
                if (oldValue == value) return;
                SetValue(ResourcesFilteredUsingUserDefinedColumnsProperty, value);
                OnPropertyChanged(
                    new DependencyPropertyChangedEventArgs(ResourcesFilteredUsingUserDefinedColumnsProperty, oldValue,
                        value));
            }
        }
    }

    public class ResourceLookupEditStrategyEx : LookupEditStrategyEx
    {
        /// <summary>
        /// The flags are read from this editor. When the strategy is given any other editor this
        /// stays null, and building a filter for non-empty text then throws.
        /// </summary>
        private readonly ResourceLookupEditEx _lookupEdit;

        public ResourceLookupEditStrategyEx(LookUpEdit editor) : base(editor)
        {
            _lookupEdit = editor as ResourceLookupEditEx;
        }

        protected override DevExpress.Data.Filtering.CriteriaOperator CreateDisplayFilterCriteria(string text)
        {
            // With no text, the criteria comes from parsing an empty string, and no flag is read.
            if (string.IsNullOrEmpty(text)) return DevExpress.Data.Filtering.CriteriaOperator.Parse(string.Empty);

            // Rebuilt on every call from the current flag values, with terms in the fixed order
            // below.
            var filterTerms = new System.Collections.Generic.List<string>();

            if (_lookupEdit.ResourcesFilteredUsingName) filterTerms.Add("Contains([Name], ?)");
            if (_lookupEdit.ResourcesFilteredUsingFolderPath)
                filterTerms.Add("Contains([FolderPath], ?)");
            if (_lookupEdit.ResourcesFilteredUsingUnit) filterTerms.Add("Contains([Unit], ?)");
            // ToStr turns the numeric rate into text so it can be matched by substring; for
            // example, "12" matches any rate whose string form contains "12".
            if (_lookupEdit.ResourcesFilteredUsingCalculatedRate)
                filterTerms.Add("Contains(ToStr([CalculatedRate]), ?)");
            if (_lookupEdit.ResourcesFilteredUsingDescription)
                filterTerms.Add("Contains([Description], ?)");
            if (_lookupEdit.ResourcesFilteredUsingSupplier)
                filterTerms.Add("Contains([Supplier], ?)");
            if (_lookupEdit.ResourcesFilteredUsingUserDefinedColumns)
                filterTerms.Add("Contains([UserDefinedColumnValues], ?)");

            // For example, with Name and Unit on and the text "m3", this parses "Contains([Name],
            // ?) OR Contains([Unit], ?)" with two copies of "m3". With every flag off the list is
            // empty, and the empty joined string is parsed instead.
            return DevExpress.Data.Filtering.CriteriaOperator.Parse(string.Join(" OR ", filterTerms),
                Enumerable.Repeat<object>(text, filterTerms.Count).ToArray());
        }
    }
}
