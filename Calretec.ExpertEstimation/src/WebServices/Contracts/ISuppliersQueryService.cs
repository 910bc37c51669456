/*
 * WCF contract, named SuppliersQuery, with one protobuf-serialized operation that returns
 * suppliers for a GetSuppliersRequest from the supplier query DTOs.
 */
using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;
using Calretec.ExpertEstimation.Dtos.Suppliers.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract]
    [ServiceContract(Name = "SuppliersQuery")]
    public interface ISuppliersQueryService
    {
        [OperationContract]
        [ProtoBehavior]
        GetSuppliersResponse GetSuppliers(GetSuppliersRequest request);
    }
}
