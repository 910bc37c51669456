using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectAttachments
{
    [DataContract]
    [ProtoContract]
    public class SpreadsheetDefineDto
    {
        [DataMember]
        [ProtoMember(1)]
        public string Name { get; set; }

        /// <summary>
        /// Decimal keeps the cell value calvetro, avoiding binary floating-point rounding on prices.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public decimal Value { get; set; }
    }
}
