using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffSets.Query
{
    /// <summary>
    ///  Запрос TakeOffDefineList.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class TakeOffDefineListRequest : IRequest
    {
        /// <summary>
        ///  Конструктор по умолчанию.
        /// </summary>
        public TakeOffDefineListRequest() : base()
        { }
    }
}
