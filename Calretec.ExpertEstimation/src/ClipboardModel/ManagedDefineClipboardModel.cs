/*
 * Clipboard copy of a managed define, carrying an order number, a name, a description, a decimal
 * value and spreadsheet link fields, and implementing IManagedDefine and IGetPersisted alongside
 * the clipboard marker. Every property has both a protobuf field number and a DataMember, so the
 * two serializers see the same eight values.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [ProtoContract]
    [Serializable]
    [DataContract]
    public class ManagedDefineClipboardModel : IManagedDefine, IGetPersisted, IAmAClipboardModel
    {
        [ProtoMember(1)]
        [DataMember]
        public int OrderNumber { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string Description { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public decimal Value { get; set; }


        /// <summary>
        /// Field numbers 5 to 8 hold the spreadsheet id and the reference strings; keep them
        /// stable, because stored payloads are read back by number.
        /// </summary>
        [ProtoMember(5)]
        [DataMember]
        public Guid SpreadsheetId { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public string SpreadsheetNamedReference { get; set; }

        [ProtoMember(7)]
        [DataMember]
        public string Reference { get; set; }

        [ProtoMember(8)]
        [DataMember]
        public string TokenisedSpreadsheetNamedReference { get; set; }


        public void UpdateValue(decimal value)
        {
        }

        public void Update(string name, string description)
        {
        }

        public void Update(string name, string description, string spreadsheetNamedReference, string tokenisedSpreadsheetNamedReference,
            string reference, Guid spreadsheetId)
        {
        }
    }
}
