/*
 * Message describing a source schedule item chosen for selection: its id, four display fields
 * (item number, description, quantity and unit) and two flags. The id and the flags are read-only
 * after construction, while the display fields have public setters, so a handler can rewrite them.
 */
using Caliburn.Micro;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.DataRelay
{
    public class DataRelaySourceScheduleItemSetAsSelectedClientMessage : ClientMessageBase
    {
        public bool IsItemSelected { get; }

        public bool IsNested { get; }

        public Guid SelectedItemId { get; }

        /// <summary>
        /// The quantity is nullable, so a missing quantity travels as null rather than as zero.
        /// </summary>
        public decimal? Quantity { get; set; }

        public string ItemNumber { get; set; }

        public string Description { get; set; }

        public string Unit { get; set; }

        public DataRelaySourceScheduleItemSetAsSelectedClientMessage(
            Guid selectedItemId,
            string itemNumber,
            string description,
            decimal? quantity,
            string unit,
            bool isItemSelected,
            bool isNested)
        {
            SelectedItemId = selectedItemId;
            ItemNumber = itemNumber;
            Description = description;
            Quantity = quantity;
            Unit = unit;
            IsItemSelected = isItemSelected;
            IsNested = isNested;
        }
    }
}
