/*
 * Converts ManagedDefines, a list of named decimal values linked to spreadsheet references, to and
 * from protobuf-net contracts. The outer surrogate holds a list of ManagedDefineSurrogate, and
 * each element is converted by the inner type's operators. Both levels map null to null.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ManagedDefines;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ManagedDefinesSurrogate
    {
        /// <summary>
        /// Starts Defines as an empty list, so a message with no defines gives an empty list
        /// instead of null.
        /// </summary>
        public ManagedDefinesSurrogate()
        {
            this.Defines = new List<ManagedDefineSurrogate>();
        }

        public ManagedDefinesSurrogate(List<ManagedDefineSurrogate> defines)
        {
            this.Defines = defines;
        }

        [ProtoMember(1)]
        public List<ManagedDefineSurrogate> Defines { get; }

        /// <summary>
        /// Each define is cast to ManagedDefine and then to ManagedDefineSurrogate, one
        /// user-defined conversion per cast. A new list is built that keeps the original order.
        /// </summary>
        public static implicit operator ManagedDefinesSurrogate(ManagedDefines value)
        {
            return value == null
                ? (ManagedDefinesSurrogate)null
                : new ManagedDefinesSurrogate(value.Defines.Select(i => (ManagedDefineSurrogate)(ManagedDefine)i).ToList());
        }

        /// <summary>
        /// Each surrogate converts back through ManagedDefineSurrogate's operator, keeping list
        /// order.
        /// </summary>
        public static implicit operator ManagedDefines(ManagedDefinesSurrogate value)
        {
            return value == null
                ? (ManagedDefines) null
                : new ManagedDefines(value.Defines.Select(i => (ManagedDefine) i).ToList());
        }
    }

    [ProtoContract]
    public class ManagedDefineSurrogate
    {
        public ManagedDefineSurrogate()
        {
        }

        /// <summary>
        /// The constructor parameter order is not the ProtoMember order: Description is tag 4 and
        /// Value is tag 3. The wire layout follows the tags, not the parameter order.
        /// </summary>
        public ManagedDefineSurrogate(int orderNumber, string name, string description, decimal value, Guid spreadsheetId, string spreadsheetNamedReference, string tokenisedSpreadsheetNamedReference, string reference)
        {
            OrderNumber = orderNumber;
            Name = name;
            Description = description;
            Value = value;
            SpreadsheetNamedReference = spreadsheetNamedReference;
            TokenisedSpreadsheetNamedReference = tokenisedSpreadsheetNamedReference;
            SpreadsheetId = spreadsheetId;
            Reference = reference;
        }

        /// <summary>
        /// Tags 6, 7 and 8 are all strings, so a mix-up in the numbering would not be caught by the
        /// type system.
        /// </summary>
        [ProtoMember(1)]
        public int OrderNumber { get; }
        [ProtoMember(2)]
        public string Name { get; }
        [ProtoMember(3)]
        public decimal Value { get; }
        [ProtoMember(4)]
        public string Description { get; }
        [ProtoMember(5)]
        public Guid SpreadsheetId { get; }
        [ProtoMember(6)]
        public string SpreadsheetNamedReference { get; }
        [ProtoMember(7)]
        public string TokenisedSpreadsheetNamedReference { get; }
        [ProtoMember(8)]
        public string Reference { get; }

        /// <summary>
        /// Arguments are positional. SpreadsheetNamedReference, TokenisedSpreadsheetNamedReference
        /// and Reference share the string type, so swapping two of them would compile and silently
        /// mix up the stored values.
        /// </summary>
        public static implicit operator ManagedDefineSurrogate(ManagedDefine value)
        {
            return value == null
                ? (ManagedDefineSurrogate)null
                : new ManagedDefineSurrogate(value.OrderNumber, value.Name, value.Description, value.Value, value.SpreadsheetId, value.SpreadsheetNamedReference, value.TokenisedSpreadsheetNamedReference, value.Reference);
        }

        /// <summary>
        /// Uses the same positional order as the ManagedDefine constructor call. Any change to that
        /// constructor's parameters has to be mirrored here and in the outbound operator.
        /// </summary>
        public static implicit operator ManagedDefine(ManagedDefineSurrogate value)
        {
            return value == null
                ? (ManagedDefine) null
                : new ManagedDefine(value.OrderNumber, value.Name, value.Description, value.Value, value.SpreadsheetId, value.SpreadsheetNamedReference, value.TokenisedSpreadsheetNamedReference, value.Reference);
        }
    }
}
