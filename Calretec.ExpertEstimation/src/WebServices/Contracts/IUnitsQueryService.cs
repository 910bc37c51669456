/*
 * A WCF service contract named UnitsQuery, with one operation that answers a units request.
 */
using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.Dtos.Units.Query;
using System.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract]
    [ServiceContract(Name = "UnitsQuery")]
    public interface IUnitsQueryService
    {
        /// <summary>
        /// ProtoBehavior makes protobuf-net serialize this operation's request and response.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        GetUnitsResponse GetUnits(GetUnitsRequest request);
    }
}
