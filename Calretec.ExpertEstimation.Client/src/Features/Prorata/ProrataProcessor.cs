/*
 * Builds one quantity update request per edited item, pairing each item with its new quantity by
 * position. Process and ProcessWithQuantity differ only in where the quantities and the question's
 * description come from; both pass arrays to Build, which asks the user at most once and sets the
 * prorata flag of every request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Client.Features.Prorata
{
    /// <summary>
    /// Turns quantity edits into quantity update requests. When an edited item's cost estimate
    /// can follow its quantity (prorata), the user is asked whether it should: Yes applies
    /// prorata to the eligible items, No changes the quantities only, Cancel puts the old
    /// quantities back and sends nothing.
    /// </summary>
    public class ProrataProcessor : IProrataProcessor
    {
        private const string Caption = "Prorata";

        private readonly IModalDialogProvider _modalDialogProvider;

        public ProrataProcessor(IModalDialogProvider modalDialogProvider)
        {
            _modalDialogProvider = modalDialogProvider;
        }

        public IEnumerable<UpdateQuantityRequestDto> Process(IEnumerable<IAmProrataCapable> items, IEnumerable<decimal?> newQuantities)
        {
            // Null inputs become empty arrays; two empty inputs pass the length check and give no
            // requests and no question.
            var itemArray = (items ?? Enumerable.Empty<IAmProrataCapable>()).ToArray();
            var quantities = (newQuantities ?? Enumerable.Empty<decimal?>()).ToArray();
            if (itemArray.Length != quantities.Length)
            {
                throw new ArgumentException("Each item needs one new quantity.", nameof(newQuantities));
            }

            return Build(itemArray, quantities, "the quantity of the selected item(s)");
        }

        public IEnumerable<UpdateQuantityRequestDto> ProcessWithQuantity(IEnumerable<IAmProrataCapableWithQuantity> items)
        {
            var itemArray = (items ?? Enumerable.Empty<IAmProrataCapableWithQuantity>()).ToArray();
            var description = string.Join(", ", itemArray.Where(IsProrataCandidate)
                .Take(5)
                .Select(i => $"{i.ScheduleName} line {i.LineNumber}"));

            return Build(itemArray, itemArray.Select(i => i.NewQuantity).ToArray(), description);
        }

        private IEnumerable<UpdateQuantityRequestDto> Build(IAmProrataCapable[] items, decimal?[] quantities, string description)
        {
            var applyProrata = false;
            // The comparison is on nullable decimals, so null against 5 counts as a change and
            // null against null does not; items that are not eligible never cause the question.
            if (items.Where((item, index) => item.IsEligibleForProrata && item.OriginalQuantity != quantities[index]).Any())
            {
                var answer = _modalDialogProvider.ShowMessageBox(
                    $"Should the cost estimates follow the change to {description} (prorata)?",
                    Caption, MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Yes);

                if (answer == MessageBoxResult.Cancel)
                {
                    // Every item is reset, eligible or not, so the edits on screen are undone as
                    // well as nothing being sent.
                    foreach (var item in items)
                    {
                        item.SetQuantity(item.OriginalQuantity);
                    }

                    return Array.Empty<UpdateQuantityRequestDto>();
                }

                // Only Yes turns prorata on; No, or any other answer, sends the new quantities
                // without it.
                applyProrata = answer == MessageBoxResult.Yes;
            }

            // Every item gets a request, changed or not. Example: A eligible 10 to 12 and B not
            // eligible 5 to 6, answered Yes, give A with prorata true and B with false.
            return items
                .Select((item, index) => new UpdateQuantityRequestDto(item.Id, item.OriginalQuantity, quantities[index],
                    applyProrata && item.IsEligibleForProrata))
                .ToArray();
        }

        private static bool IsProrataCandidate(IAmProrataCapableWithQuantity item) =>
            item.IsEligibleForProrata && item.OriginalQuantity != item.NewQuantity;
    }
}
