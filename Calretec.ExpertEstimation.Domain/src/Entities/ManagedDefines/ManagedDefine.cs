/*
 * Holds one managed define: a named decimal value with a display order, a reference and an
 * optional spreadsheet link, stored both as a plain and a tokenised named reference. JsonProperty
 * gives each property a one- or two-letter key, which keeps the serialized form compact. Unlike
 * the global define, it has no entity id; it is identified within its collection by OrderNumber
 * and Name.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using Calretec.ExpertEstimation.Extensions;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.Entities.ManagedDefines
{
    [ProtoContract(Surrogate = typeof(ManagedDefineSurrogate))]
    public class ManagedDefine : IManagedDefine, IGetPersisted
    {
        /// <summary>
        /// Starts every string as empty rather than null. SpreadsheetId keeps Guid.Empty.
        /// </summary>
        public ManagedDefine()
        {
            OrderNumber = 0;
            Name = string.Empty;
            Description = string.Empty;
            Value = 0.00M;
            SpreadsheetNamedReference = string.Empty;
            TokenisedSpreadsheetNamedReference = string.Empty;
            Reference = string.Empty;
        }

        [JsonConstructor]
        public ManagedDefine(int orderNumber, string name, string description, decimal value, Guid spreadsheetId, string spreadsheetNamedReference, string tokenisedSpreadsheetNamedReference, string reference)
        {
            OrderNumber = orderNumber;
            Name = name;
            Description = description;
            Value = value;
            SpreadsheetId = spreadsheetId;
            SpreadsheetNamedReference = spreadsheetNamedReference;
            TokenisedSpreadsheetNamedReference = tokenisedSpreadsheetNamedReference;
            Reference = reference;
        }

        [JsonProperty("O")]
        public int OrderNumber { get; set; }

        private string _name;
        [JsonProperty("N")]
        public string Name
        {
            get => _name;
            // Null becomes "" and every '#' is removed, as in GlobalDefine.
            set => _name = (value ?? "").Replace("#", ""); // Ignore special # character
        }

        [JsonProperty("D")]
        public string Description { get; set; }

        [JsonProperty("V")]
        public decimal Value { get; set; }

        [JsonProperty("R")]
        public string Reference { get; set; }

        [JsonProperty("SR")]
        public string SpreadsheetNamedReference { get; set; }

        [JsonProperty("TSR")]
        public string TokenisedSpreadsheetNamedReference { get; set; }
        
        [JsonProperty("SI")]
        public Guid SpreadsheetId { get; set; }
        
        /// <summary>
        /// Assigns with no comparison and no change report.
        /// </summary>
        public void UpdateValue(decimal value)
        {
            Value = value;
        }
        
        public void Update(string name, string description)
        {
            // A blank name leaves the current Name, so a name cannot be cleared here.
            if (name.IsNotNullOrWhiteSpace() && name != Name)
            {
                Name = name;
            }

            // The description may be set to null or blank.
            if (Description != description)
            {
                Description = description;
            }
        }
        
        public void Update(string name, string description, string spreadsheetNamedReference, string tokenisedSpreadsheetNamedReference, string reference, Guid spreadsheetId)
        {
            Update(name, description);

            SpreadsheetNamedReference = spreadsheetNamedReference;
            TokenisedSpreadsheetNamedReference = tokenisedSpreadsheetNamedReference;

            // The spreadsheet link is dropped when neither reference has text. With "" and null,
            // SpreadsheetId becomes Guid.Empty whatever id was passed. With "Total" and "", the
            // passed id is kept.
            SpreadsheetId = SpreadsheetNamedReference.IsNullOrWhiteSpace() && TokenisedSpreadsheetNamedReference.IsNullOrWhiteSpace()
                ? Guid.Empty
                : spreadsheetId;

            
            // Assigned unconditionally, null included.
            Reference = reference;
        }
    }
}
