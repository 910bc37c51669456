/*
 * Carries an estimate's managed defines as a list of named values, each with an order number,
 * description, value and optional spreadsheet link, plus a version hash for the whole list. Both
 * types are protobuf-only, with no data contract attributes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostEstimates
{
    [ProtoContract]
    public class ManagedDefineListDto
    {
        public ManagedDefineListDto() { }

        public ManagedDefineListDto(int versionHash, List<ManagedDefineDto> managedDefines)
        {
            VersionHash = versionHash;
            // Stores the caller's list itself, not a copy, so later changes to that list show
            // through here.
            ManagedDefines = managedDefines;
        }

        [ProtoMember(1)]
        public int VersionHash { get; set; }

        /// <summary>
        /// OverwriteList makes deserialization replace the initializer's empty list instead of
        /// appending to it.
        /// </summary>
        [ProtoMember(2, OverwriteList = true)]
        public List<ManagedDefineDto> ManagedDefines { get; set; } = new List<ManagedDefineDto>();
    }

    [ProtoContract]
    public class ManagedDefineDto
    {
        public ManagedDefineDto() { }

        public ManagedDefineDto(int orderNumber, string name, string description, decimal value, decimal? spreadsheetValue, Guid spreadsheetId, string spreadsheetNamedReference, string tokenisedSpreadsheetNamedReference, string reference)
        {
            OrderNumber = orderNumber;
            Name = name;
            Description = description;
            Value = value;
            SpreadsheetValue = spreadsheetValue;
            SpreadsheetId = spreadsheetId;
            SpreadsheetNamedReference = spreadsheetNamedReference;
            TokenisedSpreadsheetNamedReference = tokenisedSpreadsheetNamedReference;
            Reference = reference;
        }

        [ProtoMember(1)]
        public int OrderNumber { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public string Description { get; set; }

        [ProtoMember(4)]
        public decimal Value { get; set; }

        [ProtoMember(5)]
        public decimal? SpreadsheetValue { get; set; }

        [ProtoMember(6)]
        public Guid SpreadsheetId { get; set; }

        [ProtoMember(7)]
        public string SpreadsheetNamedReference { get; set; }

        [ProtoMember(8)]
        public string TokenisedSpreadsheetNamedReference { get; set; }

        [ProtoMember(9)]
        public string Reference { get; set; }

        /// <summary>
        /// Not set by the constructor, so it stays false until assigned or deserialized.
        /// </summary>
        [ProtoMember(10)]
        public bool IsBeingReferenced { get; set; }
    }
}
