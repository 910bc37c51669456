/*
 * Holds how one cost-schedule heading is grouped and decorated in project analysis, and raises
 * change notifications so a bound view stays current. CustomisedGrouping is the switch. It decides
 * whether TypeValue maps to UserDefineColumnId or to CodeSetId, and it clears the id that no
 * longer applies. Setting it to None wipes every option. The limits and colours become readable
 * lines in GroupingOptionsSummary. UpdateModel copies only those display options from another
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Xml.Serialization;
using Calretec.ExpertEstimation.ClientInfrastructure.Annotations;
using Calretec.ExpertEstimation.ClientInfrastructure.Properties;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis.Project
{
    /// <summary>
    /// XmlInclude lets XmlSerializer write and read the two heading subtypes when they are stored
    /// as this base type, for example in a list of customisations.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(OverheadCostHeadingModel))]
    [XmlInclude(typeof(DirectCostHeadingModel))]
    public class GroupingCustomisationModel : ValidatedModelBase, IUserPreferenceStoreType
    {
        private int _id;
        private CostScheduleType _scheduleCustomisationType;
        private int _parentId;
        private CustomisedGroupingEnum _customisedGrouping;
        /// <summary>
        /// A null limit means no limit and adds no summary line.
        /// </summary>
        private int? _limitDisplayedItemsCount;
        private int? _limitDisplayedCategoryLevelsCount;
        private Color? _primaryColour;
        private Color? _secondaryColour;
        /// <summary>
        /// This only matters while CustomisedGrouping is UserDefines. In the same way, _codeSetId
        /// only matters under CodeSet.
        /// </summary>
        private Guid? _userDefineColumnId;
        private Guid? _codeSetId;

        public int Id
        {
            get { return _id; }
            set
            {
                // Assigning an equal value returns early, so no notification is raised.
                if (Equals(_id, value))
                {
                    return;
                }

                _id = value;

                NotifyOfPropertyChange(nameof(Id));
            }
        }

        public CostScheduleType ScheduleCustomisationType
        {
            get { return _scheduleCustomisationType; }
            set
            {
                if (Equals(_scheduleCustomisationType, value))
                {
                    return;
                }

                _scheduleCustomisationType = value;

                NotifyOfPropertyChange(nameof(ScheduleCustomisationType));
            }
        }

        public int ParentId
        {
            get { return _parentId; }
            set
            {
                if (Equals(_parentId, value))
                {
                    return;
                }

                _parentId = value;

                NotifyOfPropertyChange(nameof(ParentId));
            }
        }

        public CustomisedGroupingEnum CustomisedGrouping
        {
            get { return _customisedGrouping; }
            set
            {
                if (Equals(_customisedGrouping, value))
                {
                    return;
                }

                // The clears run before the field is assigned, so their TypeValue notifications
                // still see the old grouping. Example: CodeSet changed to UserDefines clears
                // CodeSetId but keeps UserDefineColumnId.
                if (value != CustomisedGroupingEnum.UserDefines)
                {
                    UserDefineColumnId = null;
                }

                if (value != CustomisedGroupingEnum.CodeSet)
                {
                    CodeSetId = null;
                }

                // None resets every option, so a later switch back starts with nothing set.
                if (value == CustomisedGroupingEnum.None)
                {
                    ResetGroupingOptions();
                }

                _customisedGrouping = value;

                // These derived properties all read CustomisedGrouping, so each one is raised once
                // the new value is stored.
                NotifyOfPropertyChange(nameof(IsTypeValueReadOnly));
                NotifyOfPropertyChange(nameof(TypeValue));
                NotifyOfPropertyChange(nameof(CanEdit));
                NotifyOfPropertyChange(nameof(GroupingOptionsSummary));
                NotifyOfPropertyChange(nameof(HasSetOptions));
                NotifyOfPropertyChange(nameof(CustomisedGrouping));
                NotifyOfPropertyChange(() => CanEdit);
                NotifyOfPropertyChange(() => GroupingOptionsSummary);
            }
        }

        /// <summary>
        /// The limits and colours are written straight to their fields, so no notifications are
        /// raised for them here. Only the two id setters notify. When called from the
        /// CustomisedGrouping setter, the summary notifications that follow cover this.
        /// </summary>
        public void ResetGroupingOptions()
        {
            _limitDisplayedItemsCount = null;
            _limitDisplayedCategoryLevelsCount = null;
            _primaryColour = null;
            _secondaryColour = null;
            UserDefineColumnId = null;
            CodeSetId = null;
        }

        [UsedImplicitly]
        public bool IsTypeValueReadOnly
        {
            // Only UserDefines and CodeSet have a value to choose, so every other grouping locks
            // the selector.
            get { return CustomisedGrouping != CustomisedGroupingEnum.UserDefines && CustomisedGrouping != CustomisedGroupingEnum.CodeSet; }
        }

        /// <summary>
        /// Used to drive the custom column selection drop down
        /// </summary>
        public Guid? TypeValue
        {
            // This returns the id that matches the current grouping. For any other grouping it
            // returns null.
            get
            {
                if (CustomisedGrouping == CustomisedGroupingEnum.UserDefines)
                {
                    return UserDefineColumnId;
                }

                if (CustomisedGrouping == CustomisedGroupingEnum.CodeSet)
                {
                    return CodeSetId;
                }

                return null;
            }
            set
            {
                // The value is compared against the current mapped id. Under a grouping other than
                // UserDefines or CodeSet, a non-null value is dropped, and TypeValue still
                // notifies but keeps returning null.
                if (Equals(TypeValue, value))
                {
                    return;
                }

                if (CustomisedGrouping == CustomisedGroupingEnum.UserDefines)
                {
                    UserDefineColumnId = value;
                }

                if (CustomisedGrouping == CustomisedGroupingEnum.CodeSet)
                {
                    CodeSetId = value;
                }

                NotifyOfPropertyChange(nameof(TypeValue));
            }
        }
        
        public Guid? UserDefineColumnId
        {
            get { return _userDefineColumnId; }
            set
            {
                if (Equals(_userDefineColumnId, value))
                {
                    return;
                }

                _userDefineColumnId = value;

                // TypeValue is derived from this id, so it is raised too.
                NotifyOfPropertyChange(nameof(TypeValue));
                NotifyOfPropertyChange(nameof(UserDefineColumnId));
            }
        }

        public Guid? CodeSetId
        {
            get { return _codeSetId; }
            set
            {
                if (Equals(_codeSetId, value))
                {
                    return;
                }

                _codeSetId = value;

                NotifyOfPropertyChange(nameof(TypeValue));
                NotifyOfPropertyChange(nameof(CodeSetId));
            }
        }
        #region Grouping Options
        /// <summary>
        /// Whole number. Limits the amount of values to display.
        /// </summary>
        public int? LimitDisplayedItemsCount
        {
            get { return _limitDisplayedItemsCount; }
            set
            {
                if (Equals(_limitDisplayedItemsCount, value))
                {
                    return;
                }

                if (_limitDisplayedItemsCount == value)
                {
                    return;
                }

                _limitDisplayedItemsCount = value;

                NotifyOfPropertyChange(nameof(LimitDisplayedItemsCount));
                // The summary text includes this limit, so it has to refresh.
                NotifyOfPropertyChange(() => GroupingOptionsSummary);
            }
        }

        /// <summary>
        /// Whole number. Limits the amount of category heading levels that will be drilled into before displaying
        /// </summary>
        public int? LimitDisplayedCategoryLevelsCount
        {
            get { return _limitDisplayedCategoryLevelsCount; }
            set
            {
                if (Equals(_limitDisplayedCategoryLevelsCount, value))
                {
                    return;
                }

                if (_limitDisplayedCategoryLevelsCount == value)
                {
                    return;
                }

                _limitDisplayedCategoryLevelsCount = value;

                NotifyOfPropertyChange(nameof(LimitDisplayedCategoryLevelsCount));
                NotifyOfPropertyChange(() => GroupingOptionsSummary);
            }
        }

        public bool CanEdit
        {
            // Every grouping except None allows options to be edited.
            get { return CustomisedGrouping != CustomisedGroupingEnum.None; }
        }

        public string GroupingOptionsSummary
        {
            get
            {
                // When the grouping is None, the summary is empty rather than the no-options text.
                if (!CanEdit)
                {
                    return string.Empty;
                }

                // One line per set option, joined by "\n". Example: item limit 10 plus only a
                // primary colour gives two lines.
                var summaryLines = BuildOptionSummaries();

                // When no option yields a line, the NoOptionsSet resource text is shown instead.
                return summaryLines.None() ? Properties.Resources.NoOptionsSet : string.Join("\n", summaryLines);
            }
        }

        public bool HasSetOptions
        {
            // This is true only when the grouping is not None and at least one option produced a
            // line.
            get { return GroupingOptionsSummary.IsNotNullOrWhiteSpace() && GroupingOptionsSummary != Properties.Resources.NoOptionsSet; }
        }

        public Color? PrimaryColour
        {
            get { return _primaryColour; }
            set
            {
                if (Equals(_primaryColour, value))
                {
                    return;
                }

                if (_primaryColour == value)
                {
                    return;
                }

                _primaryColour = value;

                NotifyOfPropertyChange(nameof(PrimaryColour));
                NotifyOfPropertyChange(() => GroupingOptionsSummary);
            }
        }

        /// <summary>
        /// Optional colour to provide gradient colours from
        /// </summary>
        public Color? SecondaryColour
        {
            get { return _secondaryColour; }
            set
            {
                if (Equals(_secondaryColour, value))
                {
                    return;
                }

                if (_secondaryColour == value)
                {
                    return;
                }

                _secondaryColour = value;

                NotifyOfPropertyChange(nameof(SecondaryColour));
                NotifyOfPropertyChange(() => GroupingOptionsSummary);
            }
        }
        #endregion Grouping Options

        /// <summary>
        /// Lines come in a fixed order: the item limit, the category levels, then colour. With both
        /// colours the line describes a gradient. With one colour it names whichever one is set.
        /// The colours are formatted by their own ToString.
        /// </summary>
        private IEnumerable<string> BuildOptionSummaries()
        {
            if (LimitDisplayedItemsCount.HasValue)
            {
                yield return $"Limit analysis to {LimitDisplayedItemsCount} results (a summation line will be included for remaining values)";
            }

            if (LimitDisplayedCategoryLevelsCount.HasValue)
            {
                yield return $"Limit Resource Category results to {LimitDisplayedCategoryLevelsCount} levels";
            }

            if (PrimaryColour.HasValue && SecondaryColour.HasValue)
            {
                yield return $"Set background gradient from {PrimaryColour.Value} to {SecondaryColour.Value}";
            }
            else if (PrimaryColour.HasValue && !SecondaryColour.HasValue)
            {
                yield return $"Set background colour to {PrimaryColour.Value}";
            }
            else if (!PrimaryColour.HasValue && SecondaryColour.HasValue)
            {
                yield return $"Set background colour to {SecondaryColour.Value}";
            }
        }

        /// <summary>
        /// Copies only the two limits and two colours. Id, grouping and the type ids stay
        /// untouched. Each change goes through its setter, so notifications fire. The method
        /// returns true if any of the four differed.
        /// </summary>
        public bool UpdateModel(GroupingCustomisationModel source)
        {
            var hasChanged = false;

            // This uses lifted nullable comparison, so null against 5 counts as a change.
            if (LimitDisplayedItemsCount != source.LimitDisplayedItemsCount)
            {
                LimitDisplayedItemsCount = source.LimitDisplayedItemsCount;
                hasChanged = true;
            }

            if (LimitDisplayedCategoryLevelsCount != source.LimitDisplayedCategoryLevelsCount)
            {
                LimitDisplayedCategoryLevelsCount = source.LimitDisplayedCategoryLevelsCount;
                hasChanged = true;
            }

            if (PrimaryColour != source.PrimaryColour)
            {
                PrimaryColour = source.PrimaryColour;
                hasChanged = true;
            }

            if (SecondaryColour != source.SecondaryColour)
            {
                SecondaryColour = source.SecondaryColour;
                hasChanged = true;
            }

            return hasChanged;
        }
    }
}
