/*
 * Declares the CurrencyQuery WCF contract: GetCurrencies and GetProjectCurrencies each take one
 * request message and return one response, encoded by protobuf-net.
 */
using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.Dtos.Currencies.Query;
using System.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract]
    [ServiceContract(Name = "CurrencyQuery")]
    public interface ICurrencyQueryService
    {
        [OperationContract]
        [ProtoBehavior]
        GetCurrenciesResponse GetCurrencies(GetCurrenciesRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetProjectCurrenciesResponse GetProjectCurrencies(GetProjectCurrenciesRequest request);
    }
}
