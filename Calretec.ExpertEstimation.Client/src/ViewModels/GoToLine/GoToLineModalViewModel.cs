/*
 * Lets the user enter a cost schedule line number and resolves it to the id of a direct or
 * overhead item. The line number is checked by ValidateLineNumber, and that check has side
 * effects: it rebuilds DuplicatedItems from every item carrying the number and sets
 * DuplicatedLineNumber when both direct and overhead items match. CanGoTo reads the base IsValid
 * and is re-notified on each change of the number. GoTo only flags success and closes.
 * GetSelectedItemId then turns the entered number, or a chosen duplicate, into an item id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.GoToLine
{
    public sealed class GoToLineModalViewModel : PopupViewModel
    {
        /// <summary>
        /// Both item sets are enumerated again on every validation and every lookup, so they are
        /// kept exactly as passed in.
        /// </summary>
        private readonly IEnumerable<OverheadCostScheduleItemDataModel> _overheadCostScheduleItems;
        private readonly IEnumerable<DirectCostScheduleItemDataModel> _directCostScheduleItems;

        /// <summary>
        /// Each entry pairs an item with its allocation type. ValidateLineNumber clears this on
        /// every call, so it always reflects the last checked number and stays empty for
        /// out-of-range input.
        /// </summary>
        public ObservableCollection<KeyValuePair<ItemAllocationType, CostScheduleItemDataModel>> DuplicatedItems { get; }

        /// <summary>
        /// Upper bound of the accepted range. The lower bound is fixed at 1 inside
        /// ValidateLineNumber.
        /// </summary>
        public int MaxLineNumber
        {
            get => _maxLineNumber;
            set
            {
                if (Equals(_maxLineNumber, value))
                {
                    return;
                }

                _maxLineNumber = value;
                NotifyOfPropertyChange(nameof(MaxLineNumber));
            }
        }
        
        private int? _lineNumberToGoTo;
        private bool _duplicatedLineNumber;
        private KeyValuePair<ItemAllocationType, CostScheduleItemDataModel>? _selectedDuplicatedItem;
        private int _maxLineNumber;

        /// <summary>
        /// The validator reaches this instance through context.ObjectInstance, which is how it can
        /// fill DuplicatedItems.
        /// </summary>
        [CustomValidation(typeof(GoToLineModalViewModel), nameof(ValidateLineNumber))]
        public int? LineNumberToGoTo
        {
            get => _lineNumberToGoTo;
            set
            {
                if (_lineNumberToGoTo == value)
                {
                    return;
                }

                _lineNumberToGoTo = value;
                NotifyOfPropertyChange(nameof(LineNumberToGoTo));
                NotifyOfPropertyChange(() => LineNumberToGoTo);
                // CanGoTo is derived from validity, so the binding must re-read it whenever the
                // number changes.
                NotifyOfPropertyChange(() => CanGoTo);
            }
        }

        /// <summary>
        /// Set only by validation. It is true only when at least one direct and at least one
        /// overhead item share the number. Several direct items alone leave it false even though
        /// DuplicatedItems then holds several entries.
        /// </summary>
        public bool DuplicatedLineNumber
        {
            get => _duplicatedLineNumber;
            private set
            {
                if (_duplicatedLineNumber == value)
                {
                    return;
                }

                _duplicatedLineNumber = value;
                NotifyOfPropertyChange(nameof(DuplicatedLineNumber));
                NotifyOfPropertyChange(() => DuplicatedLineNumber);
            }
        }

        /// <summary>
        /// When set, this takes precedence over the line-number search in GetSelectedItemId.
        /// </summary>
        public KeyValuePair<ItemAllocationType, CostScheduleItemDataModel>? SelectedDuplicatedItem
        {
            get => _selectedDuplicatedItem;
            set
            {
                if (Equals(_selectedDuplicatedItem, value))
                {
                    return;
                }

                _selectedDuplicatedItem = value;
                NotifyOfPropertyChange(nameof(SelectedDuplicatedItem));
                NotifyOfPropertyChange(() => SelectedDuplicatedItem);
            }
        }

        public bool CanGoTo
        {
            get => IsValid();
        }

        public GoToLineModalViewModel(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IEnumerable<OverheadCostScheduleItemDataModel> overheadCostScheduleItems,
            IEnumerable<DirectCostScheduleItemDataModel> directCostScheduleItems,
            int maxLineNumber)
            : base(clientEventBroker, securityProvider)
        {
            // Starts at the lowest valid line.
            LineNumberToGoTo = 1;
            _overheadCostScheduleItems = overheadCostScheduleItems;
            _directCostScheduleItems = directCostScheduleItems;
            DuplicatedItems = new ObservableCollection<KeyValuePair<ItemAllocationType, CostScheduleItemDataModel>>();
            MaxLineNumber = maxLineNumber;
            DisplayName = "Go To Line";
            IsReady = true;
        }

        /// <summary>
        /// Lookup order is an explicit duplicate choice first, then the first direct item with the
        /// number, then the first overhead item. It returns null when nothing matches, for example
        /// when the number is null.
        /// </summary>
        public Guid? GetSelectedItemId()
        {
            if (SelectedDuplicatedItem.HasValue)
            {
                return SelectedDuplicatedItem.Value.Value.Id;
            }

            var selectedDirectItem = _directCostScheduleItems.FirstOrDefault(item => item.LineNumber == LineNumberToGoTo);

            if (selectedDirectItem != null)
            {
                return selectedDirectItem.Id;
            }

            var selectedOverheadItem = _overheadCostScheduleItems.FirstOrDefault(item => item.LineNumber == LineNumberToGoTo);

            return selectedOverheadItem?.Id;
        }

        public static ValidationResult ValidateLineNumber(int? lineNumber, ValidationContext context)
        {
            var screen = (GoToLineModalViewModel)context.ObjectInstance;
            // Lifted comparisons with null are false, so a null number counts as out of range.
            // With MaxLineNumber 50, an input of 51 or 0 fails here.
            var isInRange = lineNumber >= 1 && lineNumber <= screen.MaxLineNumber;
            // Cleared before the range test so that a rejected number leaves no stale entries.
            screen.DuplicatedItems.Clear();
            if (isInRange)
            {
                var overheadItems = screen._overheadCostScheduleItems
                    .Where(item => item.LineNumber == lineNumber)
                    .ToArray();
                var directItems = screen._directCostScheduleItems
                    .Where(item => item.LineNumber == lineNumber)
                    .ToArray();
                // Direct items are added before overhead ones, which fixes their order in the
                // list.
                screen.AddItemsToDuplicated(directItems, ItemAllocationType.Direct);
                screen.AddItemsToDuplicated(overheadItems, ItemAllocationType.Overhead);
                screen.DuplicatedLineNumber = overheadItems.Any() && directItems.Any();

                // A number inside the range that no item carries gets the same message as an
                // out-of-range one.
                if (overheadItems.Any() || directItems.Any())
                {
                    return ValidationResult.Success;
                }
            }

            return new ValidationResult(string.Format("Please enter a valid line number between 1 and {0}", screen.MaxLineNumber));
        }

        /// <summary>
        /// Tags each item with the given allocation type and appends it, keeping the input order.
        /// </summary>
        private void AddItemsToDuplicated(IReadOnlyCollection<CostScheduleItemDataModel> items, ItemAllocationType allocationType)
        {
            foreach (var item in items)
            {
                DuplicatedItems.Add(new KeyValuePair<ItemAllocationType, CostScheduleItemDataModel>(
                    allocationType,
                    item));
            }
        }

        public IResult GoTo()
        {
            // Success is flagged before the screen closes, so it is already set when the close
            // result runs.
            CompletedSuccessfully = true;

            return Close.Screen(this);
        }
    }
}
