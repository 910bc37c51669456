/*
 * Presents one subcontractor's line in a subcontractor comparison as a bindable row, combining the
 * saved item model, the matching cost schedule line and a chosen rate source. The quoted rate
 * lives on the selected rate source. The quoted total is derived as that rate times an effective
 * quantity, picked from override, estimated and plain quantities. Rate and quantity edits are
 * accepted only when the rate source is the subcontractor itself; rates borrowed from another
 * subcontractor are shown read-only. Update reloads saved values and UpdateResults takes
 * calculator output, each changing fields in one batch before a single refresh of all bindings.
 * IsDirty and the static validators compare the row against a data model and check edited values.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.SubcontractorDetails
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using Caliburn.Micro;
    using ClientInfrastructure;
    using ClientInfrastructure.Events.Messages.CostSchedule;
    using ClientInfrastructure.Helpers;
    using ClientInfrastructure.Interfaces.CostSchedule;
    using ClientInfrastructure.Interfaces.ViewModels;
    using ClientInfrastructure.Models.SubcontractorComparison;
    using Calretec.ExpertEstimation.Services.Calculators.SubcontractorComparison;
    using Enums;
    using Exceptions;
    using Calretec.ExpertEstimation.Interfaces;

    public class SubcontractorDetailsItemViewModel : PropertyChangedBaseEx, IIdentifiable, IRefreshItemProperties, IHandle<DirectCostScheduleItemUserColumnValuesChangedClientMessage>,
                                                     IHaveAParent, IHaveParentIdsFilteredOut, ICanBeCollapsed, IHaveParentalStatus, IHaveAncestryDepth, IHaveALineNumber
    {
        /// <summary>
        /// Saved item this row was built from; UnmodifiedResolvedQuantity reads its override so
        /// live edits can be compared against it.
        /// </summary>
        private readonly SubcontractorItemDataModel _model;
        private readonly SelectedSubcontractorRateSourceViewModel[] _rateSources;
        /// <summary>
        /// Comparison-wide line for the same schedule item, source of Quantity and
        /// EstimatedQuantity; may be null, in which case both read as null.
        /// </summary>
        private readonly SubcontractorComparisonItemDataModel _subcontractorItem;
        public const Int32 CommentsMaxLength = 1000;
        /// <summary>
        /// Replaced only as a whole list; the setter compares references, so changing the current
        /// list in place raises no notification.
        /// </summary>
        private List<Guid> _parentalIdsCollection = new List<Guid>();
        private SelectedSubcontractorRateSourceViewModel _rateSource;
        private Decimal _factor;
        private Decimal? _overrideEstimatedQuantity;
        private Decimal? _overrideQuantity;
        private Boolean _useQuantityOnly;
        private Boolean _showParentRows;
        private Boolean _isCollapsed;
        private Boolean _hasChildren;
        private Boolean _isHeadingRow;
        private Decimal? _independentCostEstimatePercent;
        private String? _comments;
        private BaseResourceState _resourceState;
        private Decimal _effectiveFactor;
        private Decimal? _independentCostEstimateAllocatedTotal;
        private Decimal _quotedTotalIncludingIndependentCostEstimateValue;
        private Decimal _subcontractorTotal;
        private Decimal? _subcontractorRate;

        public SubcontractorDetailsItemViewModel(SubcontractorComparisonDataModel comparison, SubcontractorDataModel subcontractor, SubcontractorItemDataModel model,
                                                 ICostScheduleItemDataModel costScheduleItemModel, SelectedSubcontractorRateSourceViewModel[] rateSources)
        {
            Comparison = comparison;
            Subcontractor = subcontractor;
            ScheduleItemDataModel = costScheduleItemModel;

            _model = model;
            _rateSources = rateSources;

            // Looked up by schedule id rather than passed in; the later null-conditional reads
            // show a missing match is tolerated.
            _subcontractorItem = Comparison.GetSubcontractorComparisonItemByScheduleId(_model.CostScheduleItemId);

            // Runs before RateSource is assigned, which is why SetPropertiesFromModel writes the
            // override fields directly: their setters drop values while _rateSource is null.
            SetPropertiesFromModel(model);

            IndependentCostEstimateAllocatedTotal = model.IndependentCostEstimateAllocatedTotal;

            // With no rate sources the row keeps a null RateSource, so QuotedRate and QuotedTotal
            // read as null.
            if ((rateSources is null) || (rateSources.Length == 0))
            {
                return;
            }

            // Prefers the source saved on the model, then falls back to the subcontractor's own
            // source; only when neither exists does the next line throw.
            var rateSource = rateSources?.FirstOrDefault(r => r.RateSourceSubcontractorId == model.RateSourceSubcontractorId) ?? GetSelfRateSource();

            RateSource = rateSource ?? throw new ExpertEstimationException("Valid Rate Sources for the Subcontractor Item could not be found.");
        }

        /// <summary>
        /// When parent rows are hidden, every row reports an empty parent, no parent status and
        /// depth 0, so the grid shows a flat list.
        /// </summary>
        public Guid ParentId => ShowParentRows ? ScheduleItemDataModel.ParentId : Guid.Empty;

        public Boolean? IsParent => ShowParentRows ? ScheduleItemDataModel.IsParent : false;

        public List<Guid> ParentIdsFiltered
        {
            get => _parentalIdsCollection;
            set
            {
                if (_parentalIdsCollection == value)
                {
                    return;
                }

                _parentalIdsCollection = value;

                NotifyOfPropertyChange(nameof(ParentIdsFiltered));
            }
        }

        /// <summary>
        /// ShowExpandCollapse and IsCollapsed both depend on this flag, so they are notified with
        /// it.
        /// </summary>
        public Boolean HasChildren
        {
            get => _hasChildren;
            set
            {
                if (Equals(_hasChildren, value))
                {
                    return;
                }

                _hasChildren = value;
                NotifyOfPropertyChange(nameof(ShowExpandCollapse));
                NotifyOfPropertyChange(nameof(IsCollapsed));
                NotifyOfPropertyChange(nameof(HasChildren));
            }
        }

        public SubcontractorComparisonDataModel Comparison { get; }
        public SubcontractorItemDataModel Model => _model;
        public Guid Id => _model.CostScheduleItemId;
        public Guid ScheduleItemId => _model.CostScheduleItemId;
        public Guid SubcontractorItemId => _model.Id;
        public SubcontractorDataModel Subcontractor { get; }
        public IReadOnlyCollection<SelectedSubcontractorRateSourceViewModel> RateSources => _rateSources;

        /// <summary>
        /// Reads false whenever the expand control is hidden, while the stored flag is kept and
        /// shows again once the control returns.
        /// </summary>
        public Boolean IsCollapsed
        {
            get => ShowExpandCollapse && _isCollapsed;
            set
            {
                if (Equals(_isCollapsed, value))
                {
                    return;
                }

                _isCollapsed = value;
                NotifyOfPropertyChange(nameof(IsCollapsed));
            }
        }

        public Int32? AncestryDepth => ShowParentRows ? (Int32?)ScheduleItemDataModel.AncestryDepth : 0;

        /// <summary>
        /// Unit is notified too because heading rows show an empty unit.
        /// </summary>
        public Boolean IsHeadingRow
        {
            get => _isHeadingRow;
            set
            {
                if (Equals(_isHeadingRow, value))
                {
                    return;
                }

                _isHeadingRow = value;
                NotifyOfPropertyChange(nameof(Unit));
                NotifyOfPropertyChange(nameof(IsHeadingRow));
            }
        }

        /// <summary>
        /// Re-notifies every property that switches between schedule values and flat defaults on
        /// this flag.
        /// </summary>
        public Boolean ShowParentRows
        {
            get => _showParentRows;
            set
            {
                if (_showParentRows == value)
                {
                    return;
                }

                _showParentRows = value;
                NotifyOfPropertyChange(nameof(ParentId));
                NotifyOfPropertyChange(nameof(IsParent));
                NotifyOfPropertyChange(nameof(AncestryDepth));
                NotifyOfPropertyChange(nameof(ShowExpandCollapse));
                NotifyOfPropertyChange(nameof(IsCollapsed));
                NotifyOfPropertyChange(nameof(ShowParentRows));
                NotifyOfPropertyChange(() => ShowParentRows);
            }
        }

        public Boolean ShowExpandCollapse => ShowParentRows && ScheduleItemDataModel.IsParent && HasChildren;

        /// <summary>
        /// Changing the source can flip the read-only state and replace the rate shown, which in
        /// turn changes the total and quantity cells, hence the wide notification.
        /// </summary>
        public SelectedSubcontractorRateSourceViewModel RateSource
        {
            get => _rateSource;
            set
            {
                if (_rateSource == value)
                {
                    return;
                }

                _rateSource = value;

                NotifyOfPropertyChange(nameof(IsQuotedRateReadOnly));
                NotifyOfPropertyChange(nameof(IsQuotedTotalReadOnly));
                NotifyOfPropertyChange(nameof(IsOverrideEstimatedQuantityReadOnly));
                NotifyOfPropertyChange(nameof(IsOverrideQuantityReadOnly));
                NotifyOfPropertyChange(nameof(QuotedRate));
                NotifyOfPropertyChange(nameof(QuotedTotal));
                NotifyOfPropertyChange(nameof(OverrideEstimatedQuantity));
                NotifyOfPropertyChange(nameof(ResolvedEstimatedQuantity));
                NotifyOfPropertyChange(nameof(OverrideQuantity));
                NotifyOfPropertyChange(nameof(ResolvedQuantity));
                NotifyOfPropertyChange(nameof(RateSource));
                NotifyOfPropertyChange(() => RateSource);
            }
        }

        public Decimal? IndependentCostEstimatePercent
        {
            get => _independentCostEstimatePercent;
            set
            {
                if (Equals(_independentCostEstimatePercent, value))
                {
                    return;
                }

                _independentCostEstimatePercent = value;
                NotifyOfPropertyChange(nameof(IndependentCostEstimateAllocatedTotal));
                NotifyOfPropertyChange(nameof(IndependentCostEstimatePercent));
            }
        }

        /// <summary>
        /// True only for a borrowed rate; with no rate source at all the row is not read-only, yet
        /// edits are still ignored by the setters.
        /// </summary>
        public Boolean IsQuotedRateReadOnly => (_rateSource is not null) && IsUsingAnotherSubcontractorAsRateSource();

        /// <summary>
        /// The rate is stored on the rate source object, not on this row, so a shared source shows
        /// the same rate in each row that holds it.
        /// </summary>
        public Decimal? QuotedRate
        {
            get => _rateSource?.ItemRate;
            set
            {
                if (Equals(QuotedRate, value))
                {
                    return;
                }

                // A borrowed rate is never overwritten; the value is dropped, but the
                // notifications below still fire so bound cells re-read and revert to the real
                // rate.
                if ((_rateSource is not null) && !IsUsingAnotherSubcontractorAsRateSource())
                {
                    _rateSource.ItemRate = value;
                    NotifyOfPropertyChange(() => QuotedRate);
                }

                NotifyOfPropertyChange(nameof(QuotedTotal));
                NotifyOfPropertyChange(nameof(OverrideEstimatedQuantity));
                NotifyOfPropertyChange(nameof(ResolvedEstimatedQuantity));
                NotifyOfPropertyChange(nameof(OverrideQuantity));
                NotifyOfPropertyChange(nameof(ResolvedQuantity));
                NotifyOfPropertyChange(nameof(QuotedRate));
            }
        }

        public Boolean IsQuotedTotalReadOnly => IsQuotedRateReadOnly;

        /// <summary>
        /// Example: rate 12.5 and effective quantity 4 give 50; a null rate or null quantity gives
        /// null rather than zero.
        /// </summary>
        public Decimal? QuotedTotal
        {
            get
            {
                var quotedRate = QuotedRate;
                var quantity = GetEffectiveQuantity();

                return (quotedRate is null) || (quantity is null)
                           ? default(Decimal?)
                           : quotedRate.GetValueOrDefault() * quantity.GetValueOrDefault();
            }
            set
            {
                if (Equals(QuotedTotal, value))
                {
                    return;
                }

                // Back-solves the rate from the total: total 50 over effective quantity 4 sets the
                // rate to 12.5. A null total, a null quantity or a zero quantity clears the rate
                // instead of dividing by zero.
                QuotedRate = (value is null) || (GetEffectiveQuantity().GetValueOrDefault() == 0)
                                 ? default(Decimal?)
                                 : value.GetValueOrDefault() / GetEffectiveQuantity().GetValueOrDefault();

                NotifyOfPropertyChange(nameof(OverrideEstimatedQuantity));
                NotifyOfPropertyChange(nameof(ResolvedEstimatedQuantity));
                NotifyOfPropertyChange(nameof(OverrideQuantity));
                NotifyOfPropertyChange(nameof(ResolvedQuantity));
                NotifyOfPropertyChange(nameof(QuotedTotal));
            }
        }

        /// <summary>
        /// Length is enforced by data-annotation validation, not by the setter, which accepts any
        /// string.
        /// </summary>
        [StringLength(CommentsMaxLength)]
        public String? Comments
        {
            get => _comments;
            set
            {
                // Ordinal comparison, so a change of letter case alone counts as a change.
                if (String.Equals(_comments, value, StringComparison.Ordinal))
                {
                    return;
                }

                _comments = value;
                NotifyOfPropertyChange(nameof(Comments));
            }
        }

        /// <summary>
        /// ValidateFactor rejects zero; the setter itself stores any value.
        /// </summary>
        [CustomValidation(typeof(SubcontractorDetailsItemViewModel), nameof(ValidateFactor))]
        public Decimal Factor
        {
            get => _factor;
            set
            {
                if (Equals(_factor, value))
                {
                    return;
                }

                _factor = value;
                NotifyOfPropertyChange(nameof(Factor));
            }
        }

        public BaseResourceState ResourceState
        {
            get => _resourceState;
            set
            {
                if (Equals(_resourceState, value))
                {
                    return;
                }

                _resourceState = value;
                NotifyOfPropertyChange(nameof(ResourceState));
            }
        }

        public Boolean IsOverrideEstimatedQuantityReadOnly => IsQuotedRateReadOnly;
        public Boolean IsOverrideQuantityReadOnly => IsQuotedRateReadOnly;

        /// <summary>
        /// ValidateOverrideEstQuantity rejects zero unless the value is null or the rate is
        /// borrowed.
        /// </summary>
        [CustomValidation(typeof(SubcontractorDetailsItemViewModel), nameof(ValidateOverrideEstQuantity))]
        public Decimal? OverrideEstimatedQuantity
        {
            get => _overrideEstimatedQuantity;
            set
            {
                var decimalValue = value;

                if (Equals(_overrideEstimatedQuantity, decimalValue))
                {
                    return;
                }

                // Same guard as QuotedRate: without an own rate source the override is silently
                // ignored. The estimated override feeds the effective quantity, so the total is
                // refreshed.
                if ((_rateSource is not null) && !IsUsingAnotherSubcontractorAsRateSource())
                {
                    _overrideEstimatedQuantity = decimalValue;
                    NotifyOfPropertyChange(nameof(ResolvedEstimatedQuantity));
                    NotifyOfPropertyChange(nameof(QuotedTotal));
                    NotifyOfPropertyChange(nameof(OverrideQuantity));
                    NotifyOfPropertyChange(nameof(ResolvedQuantity));
                    NotifyOfPropertyChange(nameof(OverrideEstimatedQuantity));
                }
            }
        }

        [CustomValidation(typeof(SubcontractorDetailsItemViewModel), nameof(ValidateOverrideQuantity))]
        public Decimal? OverrideQuantity
        {
            get => _overrideQuantity;
            set
            {
                var decimalValue = value;

                if (Equals(_overrideQuantity, decimalValue))
                {
                    return;
                }

                // Ignored under a borrowed or missing rate source; when accepted it changes
                // ResolvedQuantity and thus the total and the pro-rata check.
                if ((_rateSource is not null) && !IsUsingAnotherSubcontractorAsRateSource())
                {
                    _overrideQuantity = decimalValue;
                    NotifyOfPropertyChange(nameof(ResolvedQuantity));
                    NotifyOfPropertyChange(nameof(QuotedTotal));
                    NotifyOfPropertyChange(nameof(OverrideEstimatedQuantity));
                    NotifyOfPropertyChange(nameof(ResolvedEstimatedQuantity));
                    NotifyOfPropertyChange(nameof(OverrideQuantity));
                }
            }
        }

        /// <summary>
        /// Switches GetEffectiveQuantity between the estimated and the plain quantity, so every
        /// quantity cell and the total are re-notified.
        /// </summary>
        public Boolean UseQuantityOnly
        {
            get => _useQuantityOnly;
            set
            {
                if (_useQuantityOnly == value)
                {
                    return;
                }

                _useQuantityOnly = value;
                NotifyOfPropertyChange(nameof(QuotedTotal));
                NotifyOfPropertyChange(nameof(OverrideEstimatedQuantity));
                NotifyOfPropertyChange(nameof(ResolvedEstimatedQuantity));
                NotifyOfPropertyChange(nameof(OverrideQuantity));
                NotifyOfPropertyChange(nameof(ResolvedQuantity));
                NotifyOfPropertyChange(nameof(UseQuantityOnly));
                NotifyOfPropertyChange(() => UseQuantityOnly);
                NotifyOfPropertyChange(() => QuotedTotal);
            }
        }

        public ICostScheduleItemDataModel ScheduleItemDataModel { get; }

        public Int32 LineNumber => ScheduleItemDataModel.LineNumber;
        public String? ItemNumber => ScheduleItemDataModel.ItemNumber;
        public String? Description => ScheduleItemDataModel.Description;
        /// <summary>
        /// Null when no comparison line was found for this schedule item.
        /// </summary>
        public Decimal? Quantity => _subcontractorItem?.Quantity;
        public Decimal? EstimatedQuantity => _subcontractorItem?.EstimatedQuantity;

        /// <summary>
        /// Heading rows show an empty unit rather than the schedule line's unit.
        /// </summary>
        public String? Unit
        {
            get => IsHeadingRow ? String.Empty : ScheduleItemDataModel.Unit;
        }

        public Decimal? CostEstimateTotal => _model.CostEstimateTotal;

        /// <summary>
        /// Set from the model on load and from calculation responses; the setter is private so only
        /// this class changes it.
        /// </summary>
        public Decimal EffectiveFactor
        {
            get => _effectiveFactor;
            private set
            {
                if (Equals(_effectiveFactor, value))
                {
                    return;
                }

                _effectiveFactor = value;
                NotifyOfPropertyChange(nameof(EffectiveFactor));
            }
        }

        public Decimal SubcontractorFactor => Subcontractor.Factor;

        /// <summary>
        /// Passed straight through from the schedule line; refreshed by the user-column message
        /// handler.
        /// </summary>
        public IDictionary<Guid, String?> UserColumnValues => ScheduleItemDataModel.UserColumnValues;

        /// <summary>
        /// Initialised in the constructor from the model and afterwards replaced only by
        /// calculation results.
        /// </summary>
        public Decimal? IndependentCostEstimateAllocatedTotal
        {
            get => _independentCostEstimateAllocatedTotal;
            private set
            {
                if (Equals(_independentCostEstimateAllocatedTotal, value))
                {
                    return;
                }

                _independentCostEstimateAllocatedTotal = value;
                NotifyOfPropertyChange(nameof(IndependentCostEstimateAllocatedTotal));
            }
        }

        /// <summary>
        /// Result-only value filled by UpdateResults, never by the load path.
        /// </summary>
        public Decimal QuotedTotalIncludingIndependentCostEstimateValue
        {
            get => _quotedTotalIncludingIndependentCostEstimateValue;
            private set
            {
                if (Equals(_quotedTotalIncludingIndependentCostEstimateValue, value))
                {
                    return;
                }

                _quotedTotalIncludingIndependentCostEstimateValue = value;
                NotifyOfPropertyChange(nameof(QuotedTotalIncludingIndependentCostEstimateValue));
            }
        }

        public Decimal SubcontractorTotal
        {
            get => _subcontractorTotal;
            private set
            {
                if (Equals(_subcontractorTotal, value))
                {
                    return;
                }

                _subcontractorTotal = value;
                NotifyOfPropertyChange(nameof(SubcontractorTotal));
            }
        }

        /// <summary>
        /// Stays null after a calculation whose Quantity is exactly zero, see UpdateResults.
        /// </summary>
        public Decimal? SubcontractorRate
        {
            get => _subcontractorRate;
            private set
            {
                if (Equals(_subcontractorRate, value))
                {
                    return;
                }

                _subcontractorRate = value;
                NotifyOfPropertyChange(nameof(SubcontractorRate));
            }
        }

        /// <summary>
        /// Returns the rate source whose subcontractor id equals this subcontractor's id, or null
        /// when none matches or no sources were supplied.
        /// </summary>
        public SelectedSubcontractorRateSourceViewModel GetSelfRateSource()
        {
            return RateSources?.FirstOrDefault(r => r.RateSourceSubcontractorId == Subcontractor.Id);
        }

        /// <summary>
        /// Copies saved values in one silent batch, then refreshes every binding at once. The
        /// quoted rate is handled separately because it lives on the rate source: assigning it
        /// through the setter writes it there only when the source is the subcontractor's own.
        /// </summary>
        public void Update(SubcontractorItemDataModel model)
        {
            this.ExecuteWithoutNotification(() => SetPropertiesFromModel(model));
            RefreshItemProperties();

            if (Equals(QuotedRate, model.QuotedRate))
            {
                return;
            }

            QuotedRate = model.QuotedRate;
        }

        /// <summary>
        /// Applies calculator output silently and then raises one refresh for all properties,
        /// instead of a notification per field.
        /// </summary>
        public void UpdateResults(SubcontractorItemCalculationResponse calculationResponse)
        {
            this.ExecuteWithoutNotification(() =>
                                            {
                                                IndependentCostEstimateAllocatedTotal = calculationResponse.IndependentCostEstimateAllocatedTotal;
                                                // Uses the comparison Quantity, not the override; a
                                                // zero quantity yields no rate, while a null
                                                // quantity compares unequal to zero and keeps the
                                                // calculated rate.
                                                SubcontractorRate = Quantity == 0 ? default(Decimal?) : calculationResponse.SubcontractorRate;
                                                SubcontractorTotal = calculationResponse.SubcontractorTotal;
                                                QuotedTotalIncludingIndependentCostEstimateValue = calculationResponse.QuotedTotalIncludingIndependentCostEstimateValue;
                                                EffectiveFactor = calculationResponse.EffectiveFactor;
                                            });

            RefreshItemProperties();
        }

        /// <summary>
        /// Reacts to user-column edits on schedule lines by re-reading the pass-through dictionary.
        /// </summary>
        public void Handle(DirectCostScheduleItemUserColumnValuesChangedClientMessage message)
        {
            RefreshUserDefinedColumns();
        }

        public void RefreshUserDefinedColumns()
        {
            NotifyOfPropertyChange(() => UserColumnValues);
        }

        /// <summary>
        /// Nullable comparison: two nulls count as equal, while null against a value counts as a
        /// change.
        /// </summary>
        public Boolean IsOverrideEstimatedQuantityDirty(SubcontractorItemDataModel dataModel)
        {
            return OverrideEstimatedQuantity != dataModel.OverrideEstimatedQuantity;
        }

        public Boolean IsOverrideQuantityDirty(SubcontractorItemDataModel dataModel)
        {
            return OverrideQuantity != dataModel.OverrideQuantity;
        }

        public Boolean IsUseQuantityOnlyDirty(SubcontractorItemDataModel dataModel)
        {
            return UseQuantityOnly != dataModel.UseQuantityOnly;
        }

        /// <summary>
        /// Returns on the first difference found. The cost-estimate percent is compared only when
        /// it is entered by hand, and the rate source is compared by subcontractor id, which needs
        /// a non-null RateSource.
        /// </summary>
        public Boolean IsDirty(Boolean isAutomaticallyProportioned, SubcontractorItemDataModel dataModel)
        {
            if (!isAutomaticallyProportioned && !Equals(IndependentCostEstimatePercent, dataModel.IndependentCostEstimatePercent))
            {
                return true;
            }

            if (IsQuotedRateDirty(dataModel))
            {
                return true;
            }

            if (_factor != dataModel.Factor)
            {
                return true;
            }

            if (!_rateSource.RateSourceSubcontractorId.Equals(dataModel.RateSourceSubcontractorId))
            {
                return true;
            }

            if (Comments != dataModel.Comments)
            {
                return true;
            }

            if (IsOverrideEstimatedQuantityDirty(dataModel))
            {
                return true;
            }

            if (IsOverrideQuantityDirty(dataModel))
            {
                return true;
            }

            if (ResourceState != dataModel.ResourceState)
            {
                return true;
            }

            if (IsUseQuantityOnlyDirty(dataModel))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A null property name notifies bindings that all properties changed.
        /// </summary>
        public void RefreshItemProperties()
        {
            DispatcherHelper.NotifyOfPropertyChange(this, null);
        }

        /// <summary>
        /// A borrowed rate belongs to another subcontractor, so it never makes this row dirty.
        /// </summary>
        private Boolean IsQuotedRateDirty(SubcontractorItemDataModel dataModel) => !IsUsingAnotherSubcontractorAsRateSource() &&
                                                                                   !Equals(QuotedRate, dataModel.QuotedRate);

        /// <summary>
        /// Dereferences _rateSource, so it needs a rate source to have been set.
        /// </summary>
        public Boolean IsUsingAnotherSubcontractorAsRateSource() => _rateSource.RateSourceSubcontractorId != Subcontractor.Id;

        /// <summary>
        /// Shared by the constructor and Update; fields are assigned directly to skip the setters'
        /// rate-source guard, which would discard them before RateSource is set.
        /// </summary>
        private void SetPropertiesFromModel(SubcontractorItemDataModel model)
        {
            IndependentCostEstimatePercent = model.IndependentCostEstimatePercent;
            Comments = model.Comments;
            Factor = model.Factor;
            ResourceState = model.ResourceState;
            EffectiveFactor = model.EffectiveFactor;
            _overrideEstimatedQuantity = model.OverrideEstimatedQuantity;
            _overrideQuantity = model.OverrideQuantity;
            _useQuantityOnly = model.UseQuantityOnly;
        }

        /// <summary>
        /// Example: no overrides, estimated 8 and quantity 10 give 8; with UseQuantityOnly set it
        /// gives 10; with no estimate it falls back to 10.
        /// </summary>
        public Decimal? GetEffectiveQuantity()
        {
            if (UseQuantityOnly)
            {
                return ResolvedQuantity;
            }

            return ResolvedEstimatedQuantity ?? ResolvedQuantity;
        }

        /// <summary>
        /// An override wins over the comparison quantity, including an override of zero.
        /// </summary>
        public Decimal? ResolvedQuantity => OverrideQuantity ?? Quantity;
        public Decimal? ResolvedEstimatedQuantity => OverrideEstimatedQuantity ?? EstimatedQuantity;
        /// <summary>
        /// Uses the saved override rather than the live one, giving the baseline for
        /// RequiresProrata.
        /// </summary>
        public Decimal? UnmodifiedResolvedQuantity => _model.OverrideQuantity ?? (_subcontractorItem?.Quantity);

        /// <summary>
        /// Gets the row from the validation context to put its line number into the message; null
        /// passes because it is not equal to zero.
        /// </summary>
        public static ValidationResult ValidateFactor(Decimal? factor, ValidationContext context)
        {
            var currentModel = (SubcontractorDetailsItemViewModel)context.ObjectInstance;

            return factor != 0
                       ? ValidationResult.Success
                       : new ValidationResult($"Line #{currentModel.LineNumber} - Factor cannot be zero.");
        }

        /// <summary>
        /// Null means no override and a borrowed rate means the value is not this row's to edit, so
        /// both pass; only an own non-null zero fails.
        /// </summary>
        public static ValidationResult ValidateOverrideEstQuantity(Decimal? estQuantity, ValidationContext context)
        {
            var currentModel = (SubcontractorDetailsItemViewModel)context.ObjectInstance;

            if (!estQuantity.HasValue || currentModel.IsUsingAnotherSubcontractorAsRateSource())
            {
                return ValidationResult.Success;
            }

            return estQuantity != 0
                       ? ValidationResult.Success
                       : new ValidationResult($"Line #{currentModel.LineNumber} - Estimated Quantity cannot be zero.");
        }

        /// <summary>
        /// Example: saved override null and quantity 10; the user enters override 12, so 12 differs
        /// from 10 and this returns true.
        /// </summary>
        public Boolean RequiresProrata()
        {
            return ResolvedQuantity != UnmodifiedResolvedQuantity;
        }

        /// <summary>
        /// Same rules as the estimated override: null or borrowed passes and zero fails with the
        /// row's line number.
        /// </summary>
        public static ValidationResult ValidateOverrideQuantity(Decimal? overrideQuantity, ValidationContext context)
        {
            var currentModel = (SubcontractorDetailsItemViewModel)context.ObjectInstance;

            if (!overrideQuantity.HasValue || currentModel.IsUsingAnotherSubcontractorAsRateSource())
            {
                return ValidationResult.Success;
            }

            return overrideQuantity != 0
                       ? ValidationResult.Success
                       : new ValidationResult($"Line #{currentModel.LineNumber} - Override Quantity cannot be zero.");
        }

        /// <summary>
        /// Matches the constructor's five arguments so rows can be created through this delegate.
        /// </summary>
        public delegate SubcontractorDetailsItemViewModel Factory(
            SubcontractorComparisonDataModel comparison, SubcontractorDataModel subcontractor, SubcontractorItemDataModel model,
            ICostScheduleItemDataModel costScheduleItemModel, SelectedSubcontractorRateSourceViewModel[] rateSources);
    }
}
