/*
 * Has no members; SearchRequestBase supplies SearchString and sends this type as tag 10001.
 */
namespace Calretec.ExpertEstimation.Dtos.Search.Query;

using ProtoBuf;
using System.Runtime.Serialization;

[ProtoContract]
[DataContract]
public class SearchDirectCostCostEstimatesRequest : SearchRequestBase {
}
