/*
 * Flat snapshot of one resource, holding identity and naming, unit, rates, state, group flags and
 * children, project and folder placement, result and project-use sub-objects, units per unit,
 * carbon allocations and user column values. Each property has a fixed protobuf tag from 1 to 40
 * and a DataMember name, so both encodings must stay in step whenever members are added, renamed
 * or renumbered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using System.ServiceModel;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.WebServices.Resource
{
	/// <summary>
	/// Protobuf readers match members by tag number and DataContractSerializer matches them by
	/// member name, so renaming a property breaks the DataContract form and renumbering breaks the
	/// protobuf form.
	/// </summary>
	[ProtoContract]
	[DataContract]
	[Serializable]
	public class ResourceDto
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid Id { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public string Name { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public string Code { get; set; }

		[ProtoMember(4)]
		[DataMember]
		public string Description { get; set; }

		[ProtoMember(5)]
		[DataMember]
		public string Unit { get; set; }

		[ProtoMember(6)]
		[DataMember]
		public bool HasUnit { get; set; }

		[ProtoMember(7)]
		[DataMember]
		public ResourceType ResourceType { get; set; }

		/// <summary>
		/// The nullable decimals here let "not set" differ from zero. Protobuf-net writes nothing
		/// for null, and the receiver reads the value back as null.
		/// </summary>
		[ProtoMember(8)]
		[DataMember]
		public decimal? BaseQuantity { get; set; }

		[ProtoMember(9)]
		[DataMember]
		public decimal? BaseRate { get; set; }

		[ProtoMember(10)]
		[DataMember]
		public decimal? SellRate { get; set; }

		/// <summary>
		/// Unlike the neighbouring rates, RateAdjustment is non-nullable, so a value that is not
		/// sent reads as 0.
		/// </summary>
		[ProtoMember(11)]
		[DataMember]
		public decimal RateAdjustment { get; set; }

		[ProtoMember(12)]
		[DataMember]
		public decimal? TaxImpost { get; set; }

		[ProtoMember(13)]
		[DataMember]
		public ResourceState State { get; set; }

		[ProtoMember(14)]
		[DataMember]
		public string Supplier { get; set; }

		[ProtoMember(15)]
		[DataMember]
		public decimal? UnitsPerDay { get; set; }		

		[ProtoMember(16)]
		[DataMember]
		public decimal? AppliedFactor { get; set; }

		/// <summary>
		/// Nothing in this DTO ties IsGroupResource, GroupResourceCostEstimateMode and
		/// ChildResourceIds together, so any consistency between them is left to the code that
		/// fills it.
		/// </summary>
		[ProtoMember(17)]
		[DataMember]
		public bool IsGroupResource { get; set; }

		[ProtoMember(18)]
		[DataMember]
		public CostEstimateCalculationMode GroupResourceCostEstimateMode { get; set; }

		[ProtoMember(19)]
		[DataMember]
		public bool IsEligibleForProrata { get; set; }

		/// <summary>
		/// OverwriteList on the collection members makes protobuf-net replace the initialized
		/// collection instead of appending to it. Protobuf-net runs the constructor, so empty
		/// collections arrive empty rather than null.
		/// </summary>
		[ProtoMember(20, OverwriteList = true)]
		[DataMember]
		public List<Guid> ChildResourceIds { get; set; } = new List<Guid>();

		[ProtoMember(21)]
		[DataMember]
		public string ProjectName { get; set; }

		[ProtoMember(22)]
		[DataMember]
		public Guid ProjectId { get; set; }

		[ProtoMember(23)]
		[DataMember]
		public Guid ResourceFolderId { get; set; }

		[ProtoMember(24)]
		[DataMember]
		public string ResourceFolderPath { get; set; }

		[ProtoMember(25)]
		[DataMember]
		public ResourceResultDto ResourceResult { get; set; }

		[ProtoMember(26)]
		[DataMember]
		public ResourceUseInProjectDto ResourceUseInProject { get; set; }

		[ProtoMember(27)]
		[DataMember]
		public Guid? QuotaComparisonId { get; set; }

		[ProtoMember(28)]
		[DataMember]
		public bool IsQuotedRate { get; set; }

		[ProtoMember(29)]
		[DataMember]
		public string CurrencyCode { get; set; }

		[ProtoMember(30)]
		[DataMember]
		public Guid? ResourceTemplateId { get; set; }

		[ProtoMember(31, OverwriteList = true)]
		[DataMember]
		public List<UnitPerUnitDto> UnitsPerUnit { get; set; } = new List<UnitPerUnitDto>();

		[ProtoMember(32)]
		[DataMember]
		public string AutomaticFormula { get; set; }

		[ProtoMember(33, OverwriteList = true)]
		[DataMember]
		public List<string> PolicyValidationMessages { get; set; } = new List<string>();

		[ProtoMember(34)]
		[DataMember]
		public ExcelCellIdentifier BaseRateExcelCellIdentifier { get; set; }

		[ProtoMember(35)]
		[DataMember]
		public ExcelCellIdentifier SellRateExcelCellIdentifier { get; set; }

		[ProtoMember(36)]
		[DataMember]
		public ProjectSource ProjectSource { get; set; }

		[ProtoMember(37)]
		[DataMember]
		public DurationPeriodLength DurationType { get; set; }

		[ProtoMember(38)]
		[DataMember]
		public decimal? Duration { get; set; }

		/// <summary>
		/// Keyed by Guid, so each key holds a single string value.
		/// </summary>
		[ProtoMember(39, OverwriteList = true)]
		[DataMember]
		public Dictionary<Guid, string> UserColumnValues { get; set; } = new Dictionary<Guid, string>();

		[ProtoMember(40, OverwriteList = true)]
		[DataMember]
		public CarbonProfileAllocationDto[] CarbonProfileAllocations { get; set; } = Array.Empty<CarbonProfileAllocationDto>();
	}
}
