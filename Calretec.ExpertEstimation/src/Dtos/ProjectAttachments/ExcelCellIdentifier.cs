/*
 * Identifies one named cell in a spreadsheet attachment by attachment id, spreadsheet name and
 * cell name, with value equality over all three. The values are set once through the constructor.
 * Json.NET reads and writes them under short keys, and protobuf-net goes through the surrogate
 * type named on the contract.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization.Surrogates;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectAttachments
{
    [Serializable]
    [DataContract]
    [ProtoContract(Surrogate = typeof(ExcelCellIdentifierSurrogate))]
    public class ExcelCellIdentifier : IGetPersisted
    {
        /// <summary>
        /// JSON uses these short keys, not the property names, so renaming a key stops stored JSON
        /// from filling the property.
        /// </summary>
        [JsonProperty("AI")]
        [DataMember]
        [ProtoMember(1)]
        public Guid AttachmentId { get; private set; }

        [JsonProperty("SN")]
        [DataMember]
        [ProtoMember(2)]
        public string SpreadsheetName { get; private set; }

        [JsonProperty("NC")]
        [DataMember]
        [ProtoMember(3)]
        public string NameCell { get; private set; }

        /// <summary>
        /// Leaves the id as Guid.Empty and both names null.
        /// </summary>
        public ExcelCellIdentifier()
        {
        }

        [JsonConstructor]
        public ExcelCellIdentifier(Guid attachmentId, string spreadsheetName, string nameCell)
        {
            AttachmentId = attachmentId;
            SpreadsheetName = spreadsheetName;
            NameCell = nameCell;
        }

        protected bool Equals(ExcelCellIdentifier other)
        {
            // Strings compare ordinally and two nulls count as equal. other must be non-null, and
            // Equals(object) checks that before it casts.
            return AttachmentId.Equals(other.AttachmentId) && string.Equals(SpreadsheetName, other.SpreadsheetName) && string.Equals(NameCell, other.NameCell);
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires the calvetro runtime type, so a subclass instance never equals a base
            // instance.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((ExcelCellIdentifier)obj);
        }

        public override int GetHashCode()
        {
            // Hashes the same three fields that Equals compares, so equal values give equal
            // hashes. A null string adds 0, so with both names null the result is the Guid hash
            // multiplied by 397 twice.
            return (((AttachmentId.GetHashCode() * 397) ^ (SpreadsheetName != null ? SpreadsheetName.GetHashCode() : 0)) * 397) ^ (NameCell != null ? NameCell.GetHashCode() : 0);
        }
    }
}
