/*
 * Describes a project currency by code and name, with exchange rates in both directions against
 * the base currency.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
  [Serializable]
  [ProtoContract]
  [DataContract]
  public class ProjectCurrencyDto
  {
    public ProjectCurrencyDto()
    {
    }

    /// <summary>
    /// Both rates are stored as given and nothing makes them reciprocal: a rate of 2 one way is
    /// paired with 0.5 the other way only if the caller passes 0.5.
    /// </summary>
    public ProjectCurrencyDto(string currencyCode, string currencyName, decimal baseCurrencyToCurrency, decimal currencyToBaseCurrency)
    {
      CurrencyCode = currencyCode;
      CurrencyName = currencyName;
      BaseCurrencyToCurrency = baseCurrencyToCurrency;
      CurrencyToBaseCurrency = currencyToBaseCurrency;
    }

    [ProtoMember(1)]
    [DataMember]
    public string CurrencyCode { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public string CurrencyName { get; set; }

    [ProtoMember(3)]
    [DataMember]
    public decimal BaseCurrencyToCurrency { get; set; }

    [ProtoMember(4)]
    [DataMember]
    public decimal CurrencyToBaseCurrency { get; set; }
  }

}
