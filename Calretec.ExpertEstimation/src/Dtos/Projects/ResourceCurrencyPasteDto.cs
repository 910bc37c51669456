/*
 * Carries a pasted currency code and its two exchange rates against the base currency, each stored
 * independently with no reciprocal check.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
  [ProtoContract]
  [DataContract]
  public class ResourceCurrencyPasteDto
  {
    [ProtoMember(1)]
    [DataMember]
    public string PastedCurrencyCode { get; set; }
    [ProtoMember(2)]
    [DataMember]
    public decimal BaseCurrencyToCurrency { get; set; }
    [ProtoMember(3)]
    [DataMember]
    public decimal CurrencyToBaseCurrency { get; set; }
  }

}
