/*
 * Keeps the typed count as raw text and derives the integer from it on every read, so invalid
 * input never throws. The Insert action is enabled through CanInsert only while that integer is
 * positive. Insert closes with true and Cancel with false.
 */
using System.Globalization;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.InsertMultipleItems
{
    /// <summary>
    /// Dialog asking how many items (lines, ...) to insert. NumberOfLinesToInsert is 0 until a
    /// whole positive number is typed.
    /// </summary>
    public class InsertMultipleItemsViewModel : PopupViewModel
    {
        public delegate InsertMultipleItemsViewModel Factory(string itemName);

        private string _lineToInsert;

        public InsertMultipleItemsViewModel(string itemName, IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)

            : base(clientEventBroker, securityProvider)

        {
            ItemName = itemName;
            // The plural is formed by appending "s", e.g. itemName "Line" gives "Insert Multiple
            // Lines".
            DisplayName = $"Insert Multiple {itemName}s";
        }

        public string ItemName { get; }

        /// <summary>
        /// The number as typed.
        /// </summary>
        public string LineToInsert
        {
            get => _lineToInsert;
            set
            {
                _lineToInsert = value;
                NotifyOfPropertyChange();
                // NumberOfLinesToInsert and CanInsert are both derived from this text, so each
                // edit must raise their changes too.
                NotifyOfPropertyChange(nameof(NumberOfLinesToInsert));
                NotifyOfPropertyChange(nameof(CanInsert));
            }
        }

        /// <summary>
        /// Parsing uses the current culture and allows surrounding spaces and a sign: " 12 " gives
        /// 12. "0", "-3", "1,000", "abc", null, or a value beyond int range all give 0.
        /// </summary>
        public int NumberOfLinesToInsert =>
            int.TryParse(LineToInsert, NumberStyles.Integer, CultureInfo.CurrentCulture, out var number) && number > 0 ? number : 0;

        public bool CanInsert => NumberOfLinesToInsert > 0;

        public void Insert() => TryClose(true);

        public void Cancel() => TryClose(false);
    }
}
