/*
 * Bundles a project's settings sections into one message: tax, metadata, policies, resources,
 * opening note, terms, spread, cash flow, currency, user columns, formatting and calculation
 * settings. Each section is its own DTO under its own tag, so a section can change shape without
 * renumbering the others.
 */
using Calretec.ExpertEstimation.Dtos.Activities;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Dtos.ProjectPolicies;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
  [ProtoContract]
  [DataContract]
  public class ProjectDetailsDto
  {
    /// <summary>
    /// Only ProjectProperties and CurrencyProperties are created here, and ProjectPolicies comes
    /// from its initializer; every other section stays null until set, so readers must check for
    /// null. protobuf-net runs this constructor and merges incoming data into the objects created
    /// here.
    /// </summary>
    public ProjectDetailsDto()
    {
      ProjectProperties = new ProjectMetadataDto();
      CurrencyProperties = new ProjectCurrencyPropertiesDto();
    }

    [ProtoMember(1)]
    [DataMember]
    public TaxInformationDto TaxInformation { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public ProjectMetadataDto ProjectProperties { get; set; }

    [ProtoMember(3)]
    [DataMember]
    public List<ProjectPolicyDto> ProjectPolicies { get; set; } = new();

    [ProtoMember(4)]
    [DataMember]
    public ProjectResourcePropertiesDto ResourceProperties { get; set; }

    [ProtoMember(5)]
    [DataMember]
    public OpeningNoteDto OpeningNote { get; set; }

    [ProtoMember(6)]
    [DataMember]
    public TermsAndConditionsDto TermsAndConditions { get; set; }

    [ProtoMember(7)]
    [DataMember]
    public SpreadOptionsDto SpreadOptions { get; set; }

    [ProtoMember(8)]
    [DataMember]
    public CashFlowSettingsDto CashFlowSettings { get; set; }

    [ProtoMember(9)]
    [DataMember]
    public ProjectCurrencyPropertiesDto CurrencyProperties { get; set; }

    [ProtoMember(10)]
    [DataMember]
    public ProjectUserColumnsPropertiesDto UserColumns { get; set; }
    
    [ProtoMember(11)]
    [DataMember]
    public ProjectFormattingPropertiesDto ProjectFormattingProperties { get; set; }

    [ProtoMember(12)]
    [DataMember]
    public ProjectCalulationSettingsDto ProjectCalculationSettings { get; set; }
  }
}
