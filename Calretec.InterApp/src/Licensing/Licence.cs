/*
 * Licence stores its expiry as a round-trip ("O") formatted string, so it serializes as text, and
 * ParsedExpiryDate turns it back into a DateTimeOffset on every read.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.InterApp.Licensing
{
    [DataContract]
    public class Licence
    {
        public Licence(DateTimeOffset expiryDate, int maintenanceExpiryDays)
        {
            this.ExpiryDate = expiryDate.ToString("O");
            this.MaintenanceExpiryDays = maintenanceExpiryDays;
        }

        [DataMember]
        public string ExpiryDate { get; private set; }

        public DateTimeOffset ParsedExpiryDate
        {
            get
            {
                // A null or empty ExpiryDate yields default(DateTimeOffset) instead of a parse
                // exception; any other text still goes through Parse and throws if it is
                // malformed.
                return string.IsNullOrEmpty(this.ExpiryDate)
                           ? default(DateTimeOffset)
                           : DateTimeOffset.Parse(ExpiryDate);
            }
        }

        [DataMember]
        public int MaintenanceExpiryDays { get; private set; }
    }
}
