/*
 * Carries only the error and info message lists under tags 1000 and 1001, both empty on a newly
 * constructed instance.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.Resource
{
  [ProtoContract]
  [DataContract]
  public class UpdateBaseResourceSellRateLinkToExcelCellResponse : ResponseBase
  {
    /// <summary>
    /// No payload fields exist, so these lists alone report the outcome.
    /// </summary>
    [ProtoMember(1000)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

    [ProtoMember(1001)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
  }
}
