/*
 * Request for supplier names; it has no fields, so it serializes as empty.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Suppliers.Query
{
    [DataContract]
    [ProtoContract]
    public class GetSuppliersRequest : IRequest
    {

    }
}
