/*
 * Sums up the codes selected in the code detail grid for the properties pane. RefreshData
 * recomputes every shown value from Items and then calls Refresh so the bindings read them all
 * again. Text values and the quantity are shown only when every selected code has the same value,
 * while allocation counts and per-type amounts are added up over the selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.PropertiesPane;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeDetail
{
    /// <summary>
    /// The properties pane of the code detail screen: the values the selected codes share (empty
    /// where they differ) and what they are allocated to, summed over the selection.
    /// </summary>
    public class CodeDetailPropertiesViewModel : PropertiesViewModelBase<CodeViewModel>
    {
        /// <summary>
        /// Lets the container build the pane for a given lock scope; CodeDetailViewModel calls it
        /// with its own LockScope.
        /// </summary>
        public delegate CodeDetailPropertiesViewModel Factory(Guid lockScope);

        public CodeDetailPropertiesViewModel(Guid lockScope, IClientEventBroker clientEventBroker)
            : base(lockScope, clientEventBroker)
        {
        }

        /// <summary>
        /// A new list is built from Items on every read, so callers get a snapshot rather than a
        /// live view.
        /// </summary>
        public override IList<Guid> Ids => Items.Select(i => i.Id).ToList();

        public int SelectedCount { get; private set; }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public decimal? Quantity { get; private set; }

        public string Unit { get; private set; }

        public string LookupValue { get; private set; }

        public int AllocatedResourcesCount { get; private set; }

        public int AllocatedDirectScheduleItemsCount { get; private set; }

        public int AllocatedOverheadScheduleItemsCount { get; private set; }

        public IReadOnlyDictionary<ResourceType, decimal> ResourceTypeAmountAllocated { get; private set; } = new Dictionary<ResourceType, decimal>();

        protected override void RefreshData()
        {
            var codes = Items.ToArray();
            SelectedCount = codes.Length;
            Name = Shared(codes, c => c.Name);
            Description = Shared(codes, c => c.Description);
            Unit = Shared(codes, c => c.Unit);
            LookupValue = Shared(codes, c => c.LookupValue);
            // Each quantity is compared with the first code's: codes with 2 and 2 show 2, codes
            // with 2 and 3 show null, and an empty selection also shows null.
            Quantity = codes.Length > 0 && codes.All(c => c.Quantity == codes[0].Quantity) ? codes[0].Quantity : (decimal?)null;
            // A resource allocated to several selected codes counts once: codes allocated to {A,
            // B} and {B} give 2. A null list counts as no resources.
            AllocatedResourcesCount = codes.SelectMany(c => c.Model.AllocatedResourceIds ?? new List<Guid>()).Distinct().Count();
            // These counts are summed without removing duplicates, so a schedule item allocated to
            // two selected codes counts twice; the overhead count below works the same way.
            AllocatedDirectScheduleItemsCount = codes.Sum(c => c.Model.DirectScheduleItemAllocations?.Count ?? 0);
            AllocatedOverheadScheduleItemsCount = codes.Sum(c => c.Model.AllocatedOverheadCostScheduleItems?.Count ?? 0);
            // Amounts of the same resource type are added together: {X: 10} and {X: 5, Y: 2} give
            // {X: 15, Y: 2}. A code with a null dictionary adds nothing.
            ResourceTypeAmountAllocated = codes
                .SelectMany(c => c.Model.ResourceTypeAmountAllocated ?? new Dictionary<ResourceType, decimal>())
                .GroupBy(kv => kv.Key)
                .ToDictionary(g => g.Key, g => g.Sum(kv => kv.Value));
            // Refresh runs last, after every value is set, so the pane never reads a mix of old
            // and new values.
            Refresh();
        }

        private static string Shared(CodeViewModel[] codes, Func<CodeViewModel, string> value)
        {
            // Plain string equality is used, so null and empty text count as different values. An
            // empty selection gives null.
            return codes.Length > 0 && codes.All(c => value(c) == value(codes[0])) ? value(codes[0]) : null;
        }
    }
}
