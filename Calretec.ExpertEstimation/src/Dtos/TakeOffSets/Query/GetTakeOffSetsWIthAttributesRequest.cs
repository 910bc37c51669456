using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffSets.Query
{
    /// <summary>
    ///  Запрос для вывода TakeOffSet'ов и атрибутов.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetTakeOffSetsWIthAttributesRequest : IRequest
    {
        /// <summary>
        ///  Конструктор по умолчанию.
        /// </summary>
        public GetTakeOffSetsWIthAttributesRequest() : base() { }
    }
}
