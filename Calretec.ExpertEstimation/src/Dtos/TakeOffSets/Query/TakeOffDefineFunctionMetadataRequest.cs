using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffSets.Query
{
    /// <summary>
    ///  Запрос на метаданные для функций Define.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class TakeOffDefineFunctionMetadataRequest : IRequest
    {
        /// <summary>
        ///  Конструктор по умолчанию.
        /// </summary>
        public TakeOffDefineFunctionMetadataRequest(){ }
    }
}
