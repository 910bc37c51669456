/*
 * Overhead cost estimate report request; adds nothing to ReportRequestBase.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query;

[DataContract]
[ProtoContract]
public class GetOverheadCostEstimateReportRequest : ReportRequestBase;
