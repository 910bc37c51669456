/*
 * Carries a project's tax settings for protobuf-net and data-contract serialization: whether
 * provisional sum values include tax, the sales tax rate, and a tax name, set either afterwards or
 * through the three-argument constructor.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
  [ProtoContract]
  [DataContract]
  public class ProjectPropertiesTaxInformationDto
  {
    public ProjectPropertiesTaxInformationDto()
    {
    }

    public ProjectPropertiesTaxInformationDto(bool provisionalSumValuesAreInclusiveOfTax, decimal salesTaxRate, string salesTaxName)
    {
      ProvisionalSumValuesAreInclusiveOfTax = provisionalSumValuesAreInclusiveOfTax;
      SalesTaxRate = salesTaxRate;
      SalesTaxName = salesTaxName;
    }

    [ProtoMember(1)]
    [DataMember]
    public bool ProvisionalSumValuesAreInclusiveOfTax { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public decimal SalesTaxRate { get; set; }

    /// <summary>
    /// Has no initializer, so it stays null unless it is assigned or present in the message.
    /// </summary>
    [ProtoMember(3)]
    [DataMember]
    public string SalesTaxName { get; set; }
  }
}
