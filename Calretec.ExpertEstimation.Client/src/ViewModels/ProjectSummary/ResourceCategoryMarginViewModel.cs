/*
 * Models one category row of a margin tree as a bindable view model, holding its own total, an
 * optional own margin percentage, the parent's percentage, and rolled-up totals that outside
 * callers push in. Percentages are fractions that multiply the total, so 0.15 on a total of 1000
 * gives a margin of 150. When the row is expanded, the Displayed* properties show the row's own
 * figures, and when collapsed they show the rolled-up ones. Each setter raises notifications for
 * itself and for every computed property that reads it, so bound views refresh without recomputing
 * anything here.
 */
using System;
using System.Linq.Expressions;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Validation;

namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectSummary
{
    /// <summary>
    /// Validation comes from ValidatedModelBase, and only MarginPercentage carries a validation
    /// attribute in this class.
    /// </summary>
    public class ResourceCategoryMarginViewModel : ValidatedModelBase, IHaveLockScope, IResourceCategoryMargin, ICanExpand
    {
        private decimal? _parentMarginPercentage;
        private decimal? _marginPercentage;
        private bool _isExpanded;
        private decimal _rolledUpTotal;
        private decimal _rolledUpMargin;
        private Guid _lockScope;
        private string _name;
        private Guid _id;
        private Guid _parentId;
        private decimal? _total;
        private bool _hasOverridingChild;

        public ResourceCategoryMarginViewModel(Guid lockScope, Guid id, Guid parentId, string name, decimal? total,
            decimal? marginPercentage, decimal? parentMarginPercentage)
        {
            // Both margin percentages are written straight to their fields, so construction raises
            // no notifications for them, unlike the other values, which go through their setters.
            _parentMarginPercentage = parentMarginPercentage;
            SetLockScope(lockScope);
            Id = id;
            ParentId = parentId;
            Name = name;
            Total = total;
            _marginPercentage = marginPercentage;
        }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        public Guid LockScope
        {
            get { return _lockScope; }
            private set
            {
                if (_lockScope == value) return;
                _lockScope = value;
                NotifyOfPropertyChange(nameof(LockScope));
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal)) return;
                _name = value;
                NotifyOfPropertyChange(nameof(Name));
            }
        }

        public Guid Id
        {
            get { return _id; }
            private set
            {
                if (_id == value) return;
                _id = value;
                NotifyOfPropertyChange(nameof(Id));
            }
        }

        public Guid ParentId
        {
            get { return _parentId; }
            set
            {
                if (_parentId == value) return;
                _parentId = value;
                // TopLevelFolder depends on ParentId, and InheritsParentMargin, AppliedMargin and
                // DisplayedMargin depend on TopLevelFolder, so all of them are announced together.
                NotifyOfPropertyChange(nameof(TopLevelFolder));
                NotifyOfPropertyChange(nameof(InheritsParentMargin));
                NotifyOfPropertyChange(nameof(AppliedMargin));
                NotifyOfPropertyChange(nameof(DisplayedMargin));
                NotifyOfPropertyChange(nameof(ParentId));
            }
        }

        public decimal? Total
        {
            get { return _total; }
            set
            {
                if (_total == value) return;
                _total = value;
                NotifyOfPropertyChange(nameof(DisplayedTotal));
                NotifyOfPropertyChange(nameof(AppliedMargin));
                NotifyOfPropertyChange(nameof(DisplayedMargin));
                NotifyOfPropertyChange(nameof(Total));
            }
        }

        public decimal? DisplayedTotal => IsExpanded ? Total : RolledUpTotal;

        public decimal? DisplayedMarginPercentage
        {
            get
            {
                // ?? binds tighter than ?:, so only the expanded branch falls back from own to
                // parent to 0; for example, expanded with an own value of null and a parent value
                // of 0.1 shows 0.1.
                return IsExpanded ? MarginPercentage ?? ParentMarginPercentage ?? 0M : RolledUpMarginPercentage;
            }
            set
            {
                // The comparison is against the displayed value, so while collapsed, entering the
                // current rolled-up percentage leaves MarginPercentage untouched; any other value
                // is stored as the row's own margin even when collapsed.
                if (DisplayedMarginPercentage == value) return;
                MarginPercentage = value;
                NotifyOfPropertyChange(nameof(DisplayedMarginPercentage));
            }
        }

        public decimal? DisplayedMargin => IsExpanded ? AppliedMargin : RolledUpMargin;

        public decimal RolledUpTotal
        {
            get { return _rolledUpTotal; }
            set
            {
                if (_rolledUpTotal == value) return;
                _rolledUpTotal = value;
                NotifyOfPropertyChange(nameof(DisplayedTotal));
                NotifyOfPropertyChange(nameof(RolledUpMarginPercentage));
                NotifyOfPropertyChange(nameof(DisplayedMarginPercentage));
                NotifyOfPropertyChange(nameof(RolledUpTotal));
                NotifyDisplayPropertyUpdate();
            }
        }

        public decimal RolledUpMargin
        {
            get { return _rolledUpMargin; }
            set
            {
                if (_rolledUpMargin == value) return;
                _rolledUpMargin = value;
                NotifyOfPropertyChange(nameof(DisplayedMargin));
                NotifyOfPropertyChange(nameof(RolledUpMarginPercentage));
                NotifyOfPropertyChange(nameof(DisplayedMarginPercentage));
                NotifyOfPropertyChange(nameof(RolledUpMargin));
                NotifyDisplayPropertyUpdate();
            }
        }

        public decimal RolledUpMarginPercentage
        {
            get
            {
                // This guards the division: with no rolled-up total it falls back to the own, then
                // parent, then zero percentage instead of dividing by zero.
                if (RolledUpTotal == 0)
                    return MarginPercentage ?? ParentMarginPercentage ?? 0;

                // For example, RolledUpMargin 150 over RolledUpTotal 1000 gives 0.15.
                return RolledUpMargin / RolledUpTotal;
            }
        }

        /// <summary>
        /// Editing is blocked only when the row is collapsed and some child sets its own margin,
        /// because the collapsed value is then derived from the children.
        /// </summary>
        public bool IsMarginPercentageReadOnly => HasOverridingChild && !IsExpanded;

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (_isExpanded == value) return;
                _isExpanded = value;
                NotifyOfPropertyChange(nameof(DisplayedTotal));
                NotifyOfPropertyChange(nameof(DisplayedMarginPercentage));
                NotifyOfPropertyChange(nameof(DisplayedMargin));
                NotifyOfPropertyChange(nameof(IsMarginPercentageReadOnly));
                NotifyOfPropertyChange(nameof(IsExpanded));
                NotifyDisplayPropertyUpdate();
            }
        }

        public decimal? ParentMarginPercentage
        {
            get { return _parentMarginPercentage; }
            set
            {
                if (_parentMarginPercentage == value) return;
                _parentMarginPercentage = value;
                NotifyOfPropertyChange(nameof(DisplayedMarginPercentage));
                NotifyOfPropertyChange(nameof(RolledUpMarginPercentage));
                NotifyOfPropertyChange(nameof(AppliedMargin));
                NotifyOfPropertyChange(nameof(DisplayedMargin));
                NotifyOfPropertyChange(nameof(ParentMarginPercentage));
                NotifyOfPropertyChange(() => ParentMarginPercentage);
                NotifyDisplayPropertyUpdate();
            }
        }

        /// <summary>
        /// Raises the three Displayed* properties through the expression overload, so that views
        /// bound to the switching values refresh after any input they read changes.
        /// </summary>
        private void NotifyDisplayPropertyUpdate()
        {
            NotifyOfPropertyChange(() => DisplayedMargin);
            NotifyOfPropertyChange(() => DisplayedTotal);
            NotifyOfPropertyChange(() => DisplayedMarginPercentage);
        }

        [Number(true)]
        public decimal? MarginPercentage
        {
            get { return _marginPercentage; }
            set
            {
                if (_marginPercentage == value) return;
                _marginPercentage = value;
                NotifyOfPropertyChange(nameof(DisplayedMarginPercentage));
                NotifyOfPropertyChange(nameof(RolledUpMarginPercentage));
                NotifyOfPropertyChange(nameof(AppliedMargin));
                NotifyOfPropertyChange(nameof(DisplayedMargin));
                NotifyOfPropertyChange(nameof(MarginPercentage));
                NotifyOfPropertyChange(() => InheritsParentMargin);
                NotifyDisplayPropertyUpdate();
            }
        }

        public decimal AppliedMargin
        {
            get
            {
                // A top-level row never inherits, so with no own margin it applies 0; for example,
                // a child row with Total 2000, own null and parent 0.1 applies 200.
                var appliedMargin = InheritsParentMargin ? ParentMarginPercentage : MarginPercentage;
                // A null total or a null chosen percentage counts as 0, so the result is never
                // null.
                return Total.GetValueOrDefault() * appliedMargin.GetValueOrDefault();
            }
        }

        public bool HasOverridingChild
        {
            get { return _hasOverridingChild; }
            set
            {
                if (_hasOverridingChild == value) return;
                _hasOverridingChild = value;
                NotifyOfPropertyChange(nameof(IsMarginPercentageReadOnly));
                NotifyOfPropertyChange(nameof(HasOverridingChild));
            }
        }

        /// <summary>
        /// This reads the field, not the property, and it is true only for a non-top-level row with
        /// no own percentage.
        /// </summary>
        public bool InheritsParentMargin => !_marginPercentage.HasValue && !TopLevelFolder;

        /// <summary>
        /// Guid.Empty as ParentId marks a row with no parent.
        /// </summary>
        public bool TopLevelFolder => ParentId == Guid.Empty;

        /// <summary>
        /// Each assignment goes through its setter, so only values that actually change raise
        /// notifications.
        /// </summary>
        public void Update(string name, decimal? marginPercentage, decimal? parentMarginPercentage, decimal? estimatedTotal)
        {
            Name = name;
            MarginPercentage = marginPercentage;
            ParentMarginPercentage = parentMarginPercentage;
            Total = estimatedTotal;
        }

        /// <summary>
        /// Clears only the margin state: Name, Total, RolledUpTotal and IsExpanded keep their
        /// values, so RolledUpMarginPercentage afterwards is 0 whether or not RolledUpTotal is
        /// zero.
        /// </summary>
        public void ResetToDefaultValues()
        {
            RolledUpMargin = 0M;
            HasOverridingChild = false;
            ParentMarginPercentage = null;
            MarginPercentage = null;
        }
    }
}
