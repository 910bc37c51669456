/*
 * Holds one named global value for a project, with its description, reference, category, sort
 * position and optional spreadsheet link. The aggregate that owns it creates it. Each Set method
 * changes one property only when the new value differs, and returns whether anything changed. The
 * projectId argument each setter takes is not read by the shown code.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate
{
    [ProtoContract(Surrogate = typeof(GlobalDefineSurrogate))]
    public class GlobalDefine : Entity, IGlobalDefine, IGetPersisted
    {
        public GlobalDefine()
        {
        }
        
        /// <summary>
        /// Does not set Id; the JSON constructor below chains here and then assigns Id, so creation
        /// and rehydration share the same field assignments.
        /// </summary>
        public GlobalDefine(string name, string description, string reference, string category, decimal value, Guid spreadsheetId, string spreadsheetNamedReference, int sortOrder)
        {
            Name = name;
            Description = description;
            Reference = reference;
            Category = category;
            Value = value;
            SpreadsheetId = spreadsheetId;
            SpreadsheetNamedReference = spreadsheetNamedReference;
            SortOrder = sortOrder;
        }
        
        [JsonConstructor]
        public GlobalDefine(Guid id, string name, string description, string reference, string category, decimal value, Guid spreadsheetId,  string spreadsheetNamedReference, int sortOrder)
            : this (name, description, reference, category, value, spreadsheetId, spreadsheetNamedReference, sortOrder)
        {
            Id = id;
        }

        private string _name;
        public string Name
        {
            get => _name;
            // Null becomes an empty string, and every '#' is removed: "Rate#1" is stored as
            // "Rate1".
            set => _name = (value ?? "").Replace("#", ""); // Ignore special # character
        }
        
        /// <summary>
        /// SortOrder is the only plain property with a public setter; the others change only
        /// through the constructors or the Set methods.
        /// </summary>
        public int SortOrder { get; set; }
        public string Description { get; private set; }
        public decimal Value { get; private set; }
        public string Reference { get; private set; }
        public string Category { get; private set; }
        public string SpreadsheetNamedReference { get; private set; }
        public Guid SpreadsheetId { get; private set; }

        /// <summary>
        /// Compares the stored name, which has '#' removed, with the raw argument. If Name is "ab",
        /// SetName(p, "a#b") assigns "ab" again and returns true. SetName(p, null) on an empty name
        /// also returns true, and Name stays "".
        /// </summary>
        public bool SetName(Guid projectId, string name)
        {
            if (Name == name)
            {
                return false;
            }
            
            Name = name;
            
            return true;
        }

        /// <summary>
        /// Returns false when the order is unchanged, so callers can skip saving.
        /// </summary>
        public bool SetSortOrder(Guid projectId, int sortOrder)
        {
            if (SortOrder == sortOrder)
            {
                return false;
            }
            
            SortOrder = sortOrder;
            
            return true;
        }

        /// <summary>
        /// Plain string equality, so null and "" count as different values and both are stored as
        /// given.
        /// </summary>
        public bool SetDescription(Guid projectId, string description)
        {
            if (Description == description)
            {
                return false;
            }
            
            Description = description;
            
            return true;
        }
        
        public bool SetReference(Guid projectId, string reference)
        {
            if (Reference == reference)
            {
                return false;
            }
            
            Reference = reference;
            
            return true;
        }
        
        public bool SetCategory(Guid projectId, string category)
        {
            if (Category == category)
            {
                return false;
            }
            
            Category = category;
            
            return true;
        }
        
        /// <summary>
        /// Decimal equality is numeric, so changing 1.0m to 1.00m returns false and keeps the old
        /// scale.
        /// </summary>
        public bool SetValue(Guid projectId, decimal value)
        {
            if (Value == value)
            {
                return false;
            }
            Value = value;
            
            return true;
        }
        
        /// <summary>
        /// Guid.Empty is accepted like any other id.
        /// </summary>
        public bool SetSpreadsheetId(Guid projectId, Guid spreadsheetId)
        {
            if (SpreadsheetId == spreadsheetId)
            {
                return false;
            }
            
            SpreadsheetId = spreadsheetId;
            
            return true;
        }
        
        /// <summary>
        /// Null is stored as given; unlike Name, '#' is not removed here.
        /// </summary>
        public bool SetSpreadsheetNamedReference(Guid projectId, string spreadsheetNamedReference)
        {
            if (SpreadsheetNamedReference == spreadsheetNamedReference)
            {
                return false;
            }

            SpreadsheetNamedReference = spreadsheetNamedReference;
            
            return true;
        }
    }
}
