/*
 * Declares the WCF contract named "ProjectCurrencyCommand" with a single protobuf-serialized
 * operation, PasteProjectCurrencies, whose request and response types come from the project query
 * DTO namespace.
 */
using System.ServiceModel;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.Dtos.Projects.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract]
    [ServiceContract(Name = "ProjectCurrencyCommand")]
    public interface IProjectCurrencyCommandService
    {
        [OperationContract]
        [ProtoBehavior]
        PasteProjectCurrenciesResponse PasteProjectCurrencies(PasteProjectCurrenciesRequest request);
    }
}
