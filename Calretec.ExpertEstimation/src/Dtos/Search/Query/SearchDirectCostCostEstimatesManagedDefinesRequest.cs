namespace Calretec.ExpertEstimation.Dtos.Search.Query;

using ProtoBuf;
using System.Runtime.Serialization;

/// <summary>
/// Request object for searching direct cost cost estimates managed defines.
/// </summary>
[ProtoContract]
[DataContract]
public class SearchDirectCostCostEstimatesManagedDefinesRequest : SearchRequestBase {
}
