/*
 * Holds a user's workflow settings and raises PropertyChanged whenever one of them actually
 * changes value. The settings cover the states given to pasted cost schedule items and resources,
 * which resource fields take part in filtering, and export folders and open-after-export flags.
 * Every property uses the same setter pattern: compare the incoming value with the backing field,
 * return early if they are equal, otherwise store it and call OnPropertyChanged. CallerMemberName
 * fills in the property name for that call. IncludeColumnHeadingsInCopiedData is the one
 * exception: it also copies its value into the static
 * ClientConstants.IncludeColumnHeadingsInCopiedData, so that shared setting tracks this instance.
 */
using System.Runtime.CompilerServices;
using Calretec.ExpertEstimation.ClientInfrastructure.Annotations;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Enums.Resources;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Options
{
    using  System;
    using System.ComponentModel;
    
    /// <summary>
    /// Implements INotifyPropertyChanged so that bound views and other listeners learn about edits.
    /// Because every setter skips equal values, assigning the same value twice raises at most one
    /// notification.
    /// </summary>
    public class WorkflowOptionsModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults are assigned through the public setters rather than the fields. No handler can
        /// be attached while the constructor runs, so none of these assignments notifies anyone.
        /// Properties not listed here keep their CLR defaults: false for bools and null for the
        /// folder strings. The exception is _includeColumnHeadingsInCopiedData, which is
        /// initialised to true where it is declared.
        /// </summary>
        public WorkflowOptionsModel()
        {
            // False is already the field's default, so this setter returns early and only makes
            // the default explicit.
            CopySelfPerformedCostEstimateWhenCreatingSubcontractor = false;
            PastedFinishedDirectCostScheduleItemState = CostScheduleItemState.Finished;
            PastedCheckDirectCostScheduleItemState = CostScheduleItemState.Check;
            PastedFinishedOverheadCostScheduleItemState = CostScheduleItemState.Finished;
            PastedCheckOverheadCostScheduleItemState = CostScheduleItemState.Check;
            // For pasted groups, a finished group maps to ResourceState.Confirmed and a 'Check'
            // group maps to ResourceState.Plugged.
            PastedFinishedGroupResourceState = ResourceState.Confirmed;
            PastedCheckGroupResourceState = ResourceState.Plugged;
            // For pasted base resources, unplugged and confirmed each map to the ResourceState of
            // the same name.
            PastedUnpluggedBaseResourceState = ResourceState.Unplugged;
            PastedConfirmedBaseResourceState = ResourceState.Confirmed;
            OptimisticallySelectMatch = false;
            
            // All seven resource filter flags start enabled, so a new options instance filters on
            // every listed field until the user turns some off.
            ResourcesFilteredUsingName = true;
            ResourcesFilteredUsingFolderPath = true;
            ResourcesFilteredUsingUnit = true;
            ResourcesFilteredUsingCalculatedRate = true;
            ResourcesFilteredUsingDescription = true;
            ResourcesFilteredUsingSupplier = true;
            ResourcesFilteredUsingUserDefinedColumns = true;
            AutomaticallyAddLine = false;
            SearchNavigationNewWindow = true;
            // Empty subfolders are hidden by default.
            RemoveSubfolderOption = EmptyFolderOption.HideEmptySubfolders;

            // Heading rows are left out of subcontractor RFQ exports by default. This also matches
            // the field's default, so the setter returns early.
            SubcontractorRfqExportIncludeHeadingRows = false;
        }
        private EmptyFolderOption removeSubfolderOption;

        public EmptyFolderOption RemoveSubfolderOption
        {
            get { return removeSubfolderOption; }
            set
            {
                // The static object.Equals boxes both enum values and compares them by value, so
                // assigning the current option again raises no change.
                if (Equals(removeSubfolderOption, value))
                {
                    return;
                }
                removeSubfolderOption = value;
                OnPropertyChanged();
            }
        }

        private bool subcontractorRfqExportIncludeHeadingRows;
        public bool SubcontractorRfqExportIncludeHeadingRows
        {
            get { return subcontractorRfqExportIncludeHeadingRows; }
            set
            {
                if (Equals(subcontractorRfqExportIncludeHeadingRows, value))
                {
                    return;
                }
                subcontractorRfqExportIncludeHeadingRows = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This is not set in the constructor, so opening the export after a successful RFQ export
        /// is off until the user enables it.
        /// </summary>
        private bool subcontractorRfqExportOpenOnSuccessfulExport;

        public bool SubcontractorRfqExportOpenOnSuccessfulExport
        {
            get { return subcontractorRfqExportOpenOnSuccessfulExport; }
            set
            {
                if (Equals(subcontractorRfqExportOpenOnSuccessfulExport, value))
                {
                    return;
                }
                subcontractorRfqExportOpenOnSuccessfulExport = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Null until assigned, because the constructor gives no default folder.
        /// </summary>
        private string subcontractorRfqExportFolder;

        public string SubcontractorRfqExportFolder
        {
            get { return subcontractorRfqExportFolder; }
            set
            {
                // The comparison is ordinal and case-sensitive. For example, "C:\Exports"
                // replacing "c:\exports" counts as a change and raises a notification. Two nulls
                // compare equal, so clearing an already empty folder raises nothing.
                if (string.Equals(subcontractorRfqExportFolder, value, StringComparison.Ordinal))
                {
                    return;
                }
                subcontractorRfqExportFolder = value;
                OnPropertyChanged();
            }
        }

        private bool searchNavigationNewWindow;
        /// <summary>
        /// The constructor sets this to true, so search navigation opens a new window unless the
        /// user changes it.
        /// </summary>
        public bool SearchNavigationNewWindow
        {
            get { return searchNavigationNewWindow; }
            set
            {
                if (Equals(searchNavigationNewWindow, value))
                {
                    return;
                }
                searchNavigationNewWindow = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The constructor sets this to false, which is also its field default.
        /// </summary>
        private bool copySelfPerformedCostEstimateWhenCreatingSubcontractor;

        /// <summary>
        /// Whether or not to automatically copy the contents of the Cost Estimate in the main
        /// Project (self-performed Cost Estimate) when creating a new Subcontractor RFQ.
        /// </summary>
        public bool CopySelfPerformedCostEstimateWhenCreatingSubcontractor
        {
            get { return copySelfPerformedCostEstimateWhenCreatingSubcontractor; }
            set
            {
                if (Equals(copySelfPerformedCostEstimateWhenCreatingSubcontractor, value))
                {
                    return;
                }
                copySelfPerformedCostEstimateWhenCreatingSubcontractor = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// The constructor sets this to CostScheduleItemState.Finished. It keeps that value until a
        /// user setting replaces it.
        /// </summary>
        private CostScheduleItemState pastedFinishedDirectCostScheduleItemState;

        /// <summary>
        /// Gets or sets the pasted Schedule Item state for a finished Direct Cost Schedule Item.
        /// </summary>
        public CostScheduleItemState PastedFinishedDirectCostScheduleItemState
        {
            get { return pastedFinishedDirectCostScheduleItemState; }
            set
            {
                // This uses the same boxed value comparison as every enum-typed property here.
                // Only a different enum value stores and notifies.
                if (Equals(pastedFinishedDirectCostScheduleItemState, value))
                {
                    return;
                }
                pastedFinishedDirectCostScheduleItemState = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The constructor sets this to CostScheduleItemState.Check.
        /// </summary>
        private CostScheduleItemState pastedCheckDirectCostScheduleItemState;

        /// <summary>
        /// Gets or sets the pasted Schedule Item state for a finished Direct Cost 'Check' Schedule Item.
        /// </summary>
        public CostScheduleItemState PastedCheckDirectCostScheduleItemState
        {
            get { return pastedCheckDirectCostScheduleItemState; }
            set
            {
                if (Equals(pastedCheckDirectCostScheduleItemState, value))
                {
                    return;
                }
                pastedCheckDirectCostScheduleItemState = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The constructor sets this to CostScheduleItemState.Finished. This mirrors the direct
        /// cost pair, but the value is kept separately so overhead items can be configured on their
        /// own.
        /// </summary>
        private CostScheduleItemState pastedFinishedOverheadCostScheduleItemState;

        /// <summary>
        /// Gets or sets the pasted Schedule Item state for a finished Overhead Cost Schedule Item.
        /// </summary>
        public CostScheduleItemState PastedFinishedOverheadCostScheduleItemState
        {
            get { return pastedFinishedOverheadCostScheduleItemState; }
            set
            {
                if (Equals(pastedFinishedOverheadCostScheduleItemState, value))
                {
                    return;
                }
                pastedFinishedOverheadCostScheduleItemState = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The constructor sets this to CostScheduleItemState.Check.
        /// </summary>
        private CostScheduleItemState pastedCheckOverheadCostScheduleItemState;

        /// <summary>
        /// Gets or sets the pasted Schedule Item state for a finished Overhead Cost 'Check' Schedule Item.
        /// </summary>
        public CostScheduleItemState PastedCheckOverheadCostScheduleItemState
        {
            get { return pastedCheckOverheadCostScheduleItemState; }
            set
            {
                if (Equals(pastedCheckOverheadCostScheduleItemState, value))
                {
                    return;
                }
                pastedCheckOverheadCostScheduleItemState = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The constructor sets this to ResourceState.Confirmed.
        /// </summary>
        private ResourceState pastedFinishedGroupResourceState;

        /// <summary>
        /// Gets or sets the pasted Resource state for a finished Group.
        /// </summary>
        public ResourceState PastedFinishedGroupResourceState
        {
            get { return pastedFinishedGroupResourceState; }
            set
            {
                if (Equals(pastedFinishedGroupResourceState, value))
                {
                    return;
                }
                pastedFinishedGroupResourceState = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The constructor sets this to ResourceState.Plugged.
        /// </summary>
        private ResourceState pastedCheckGroupResourceState;

        /// <summary>
        /// Gets or sets the pasted Resource state for a finished 'Check' Group.
        /// </summary>
        public ResourceState PastedCheckGroupResourceState
        {
            get { return pastedCheckGroupResourceState; }
            set
            {
                if (Equals(pastedCheckGroupResourceState, value))
                {
                    return;
                }
                pastedCheckGroupResourceState = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This backs PastedUnpluggedBaseResourceState even though the field name has no "pasted"
        /// prefix. Notifications still carry the property's name, because CallerMemberName reads
        /// the name of the property whose setter is running.
        /// </summary>
        private ResourceState unpluggedBaseResourceState;

        /// <summary>
        /// Gets or sets the pasted Resource state for an unplugged Base Resource.
        /// </summary>
        public ResourceState PastedUnpluggedBaseResourceState
        {
            get { return unpluggedBaseResourceState; }
            set
            {
                if (Equals(unpluggedBaseResourceState, value))
                {
                    return;
                }
                unpluggedBaseResourceState = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The constructor sets this to ResourceState.Confirmed.
        /// </summary>
        private ResourceState pastedConfirmedBaseResourceState;

        /// <summary>
        /// Gets or sets the pasted Resource state for a confirmed Base Resource.
        /// </summary>
        public ResourceState PastedConfirmedBaseResourceState
        {
            get { return pastedConfirmedBaseResourceState; }
            set
            {
                if (Equals(pastedConfirmedBaseResourceState, value))
                {
                    return;
                }
                pastedConfirmedBaseResourceState = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The constructor sets this to false.
        /// </summary>
        private bool optimisticallySelectMatch;
        public bool OptimisticallySelectMatch
        {
            get { return optimisticallySelectMatch; }
            set
            {
                if (Equals(optimisticallySelectMatch, value))
                {
                    return;
                }
                optimisticallySelectMatch = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This is not set in the constructor, so it starts false.
        /// </summary>
        private bool resourceCarbonProfileAssignmentsOpenFileAfterExport;
        public bool ResourceCarbonProfileAssignmentsOpenFileAfterExport
        {
            get { return resourceCarbonProfileAssignmentsOpenFileAfterExport; }
            set
            {
                if (Equals(resourceCarbonProfileAssignmentsOpenFileAfterExport, value))
                {
                    return;
                }
                resourceCarbonProfileAssignmentsOpenFileAfterExport = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Null until assigned. Like the other folder properties, it is compared ordinally in its
        /// setter.
        /// </summary>
        private string resourceCarbonProfileAssignmentsFolder;

        public string ResourceCarbonProfileAssignmentsFolder
        {
            get { return resourceCarbonProfileAssignmentsFolder; }
            set
            {
                if (string.Equals(resourceCarbonProfileAssignmentsFolder, value, StringComparison.Ordinal))
                {
                    return;
                }
                resourceCarbonProfileAssignmentsFolder = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This and the six flags after it are set to true in the constructor. Each one toggles a
        /// single resource field independently.
        /// </summary>
        private bool resourcesFilteredUsingName;
        public bool ResourcesFilteredUsingName
        {
            get { return resourcesFilteredUsingName; }
            set
            {
                if (Equals(resourcesFilteredUsingName, value))
                {
                    return;
                }
                resourcesFilteredUsingName = value;
                OnPropertyChanged();
            }
        }

        private bool resourcesFilteredUsingFolderPath;
        public bool ResourcesFilteredUsingFolderPath
        {
            get { return resourcesFilteredUsingFolderPath; }
            set
            {
                if (Equals(resourcesFilteredUsingFolderPath, value))
                {
                    return;
                }
                resourcesFilteredUsingFolderPath = value;
                OnPropertyChanged();
            }
        }

        private bool resourcesFilteredUsingUnit;
        public bool ResourcesFilteredUsingUnit
        {
            get { return resourcesFilteredUsingUnit; }
            set
            {
                if (Equals(resourcesFilteredUsingUnit, value))
                {
                    return;
                }
                resourcesFilteredUsingUnit = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Enabled by default, like the other resource filter flags.
        /// </summary>
        private bool resourcesFilteredUsingCalculatedRate;
        public bool ResourcesFilteredUsingCalculatedRate
        {
            get { return resourcesFilteredUsingCalculatedRate; }
            set
            {
                if (Equals(resourcesFilteredUsingCalculatedRate, value))
                {
                    return;
                }
                resourcesFilteredUsingCalculatedRate = value;
                OnPropertyChanged();
            }
        }

        private bool resourcesFilteredUsingDescription;
        public bool ResourcesFilteredUsingDescription
        {
            get { return resourcesFilteredUsingDescription; }
            set
            {
                if (Equals(resourcesFilteredUsingDescription, value))
                {
                    return;
                }
                resourcesFilteredUsingDescription = value;
                OnPropertyChanged();
            }
        }

        private bool resourcesFilteredUsingSupplier;
        public bool ResourcesFilteredUsingSupplier
        {
            get { return resourcesFilteredUsingSupplier; }
            set
            {
                if (Equals(resourcesFilteredUsingSupplier, value))
                {
                    return;
                }
                resourcesFilteredUsingSupplier = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Enabled by default, like the other resource filter flags.
        /// </summary>
        private bool resourcesFilteredUsingUserDefinedColumns;
        public bool ResourcesFilteredUsingUserDefinedColumns
        {
            get { return resourcesFilteredUsingUserDefinedColumns; }
            set
            {
                if (Equals(resourcesFilteredUsingUserDefinedColumns, value))
                {
                    return;
                }
                resourcesFilteredUsingUserDefinedColumns = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The constructor sets this to false, which is also its field default.
        /// </summary>
        private bool automaticallyAddLine;
        public bool AutomaticallyAddLine
        {
            get { return automaticallyAddLine; }
            set
            {
                if (Equals(automaticallyAddLine, value))
                {
                    return;
                }
                automaticallyAddLine = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This is the only backing field given a value where it is declared. Because it starts
        /// true, a new instance reports true before any setter runs.
        /// </summary>
        private bool _includeColumnHeadingsInCopiedData = true;
        public bool IncludeColumnHeadingsInCopiedData
        {
            get
            {
                // Every read copies the instance value into the static ClientConstants field, so
                // simply reading the property brings the shared setting into line with this
                // instance. If several instances exist, whichever one was read or set last decides
                // the shared value.
                ClientConstants.IncludeColumnHeadingsInCopiedData = _includeColumnHeadingsInCopiedData;
                return _includeColumnHeadingsInCopiedData;
            }
            set
            {
                // When the value is unchanged, the setter skips both the static update and the
                // notification. The static value is still refreshed the next time the getter runs.
                if (Equals(_includeColumnHeadingsInCopiedData, value))
                {
                    return;
                }
                // The static copy is updated before the field and before the notification. A
                // handler reacting to PropertyChanged therefore sees the new value in both places.
                ClientConstants.IncludeColumnHeadingsInCopiedData = value;
                _includeColumnHeadingsInCopiedData = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This is not set in the constructor, so it starts false.
        /// </summary>
        private bool quotationComparisionOpenFolderAfterExport;
        public bool QuotationComparisionOpenFolderAfterExport
        {
            get { return quotationComparisionOpenFolderAfterExport; }
            set
            {
                if (Equals(quotationComparisionOpenFolderAfterExport, value))
                {
                    return;
                }
                quotationComparisionOpenFolderAfterExport = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This is not set in the constructor, so it starts false.
        /// </summary>
        private bool quotationComparisionDetailsOpenFileAfterExport;
        public bool QuotationComparisionDetailsOpenFileAfterExport
        {
            get { return quotationComparisionDetailsOpenFileAfterExport; }
            set
            {
                if (Equals(quotationComparisionDetailsOpenFileAfterExport, value))
                {
                    return;
                }
                quotationComparisionDetailsOpenFileAfterExport = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        private string quotationComparisionFolder;

        public string QuotationComparisionFolder
        {
            get { return quotationComparisionFolder; }
            set
            {
                // The comparison is ordinal and case-sensitive, so paths that differ only in
                // letter case count as different and raise a notification.
                if (string.Equals(quotationComparisionFolder, value, StringComparison.Ordinal))
                {
                    return;
                }
                quotationComparisionFolder = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Null until a handler subscribes. OnPropertyChanged checks for that case before invoking.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every setter funnels through this method. The CallerMemberName default supplies the
        /// calling property's name, so for example the AutomaticallyAddLine setter raises the event
        /// with "AutomaticallyAddLine". Because the method is virtual, a derived class can
        /// intercept notifications.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional invoke does nothing when there are no subscribers. An explicit
            // null propertyName would be passed through unchanged, which by INotifyPropertyChanged
            // convention means all properties changed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
} 
