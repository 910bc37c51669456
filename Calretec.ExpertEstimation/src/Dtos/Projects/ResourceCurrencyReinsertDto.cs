/*
 * Holds a currency code and its exchange rates to and from the base currency, stored as given with
 * no check that they are reciprocal.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
  [ProtoContract]
  [DataContract]
  public class ResourceCurrencyReinsertDto
  {

    [ProtoMember(1)]
    [DataMember]
    public string CurrencyCode { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public decimal BaseCurrencyToCurrency { get; set; }

    [ProtoMember(3)]
    [DataMember]
    public decimal CurrencyToBaseCurrency { get; set; }
  }
}
