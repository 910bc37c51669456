/*
 * Bundles a project's settings into one object, ProjectPropertiesDto, which carries the project id
 * plus one section DTO per settings area, each under its own protobuf field number. Each class is
 * marked for both protobuf-net and DataContract serialisation, so the same shape travels over
 * either serialiser. Most sections pair a parameterless constructor, used when a serialiser builds
 * the object, with a constructor that stores its arguments straight into the properties. The
 * calculation and margin DTOs keep private setters and private parameterless constructors, so
 * outside code sets their values only through the full constructor or the margin Create factories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
	[ProtoContract]
	[DataContract]
	public sealed class ProjectPropertiesDto
	{
		/// <summary>
		/// Leaves ProjectId as Guid.Empty and every section null; a serialiser or caller sets them
		/// afterwards.
		/// </summary>
		public ProjectPropertiesDto()
		{
		}

		/// <summary>
		/// Stores each section reference as passed, with no copying or null checks, so the new
		/// object shares those instances with the caller and any null argument leaves that section
		/// null.
		/// </summary>
		public ProjectPropertiesDto(Guid projectId, ProjectPropertiesDetailDto detailDto, ProjectPropertiesDisplayDto displayDto, ProjectPropertiesCashFlowDto cashFlowDto, ProjectPropertiesLinkedProjectsDto linkedProjectsDto, ProjectPropertiesOpeningNoteDto openingNoteDto, ProjectPropertiesCalculationsDto calculationsDto, ProjectPropertiesCurrencyDto currencyDto, ProjectPropertiesResourcesDto resourcesDto, ProjectPropertiesSchedulesDto schedulesDto, ProjectPropertiesSpreadDto spreadDto, ProjectPropertiesTaxInformationDto taxDto, ProjectPropertiesTermsAndConditionsDto termsAndConditionsDto, ProjectPropertiesDatesDto datesDto, ProjectPropertiesProjectMessagesDto projectMessagesDto, ProjectPropertiesWorkflowDto workflowDto)
		{
			ProjectId = projectId;
			Details = detailDto;
			Display = displayDto;
			CashFlow = cashFlowDto;
			LinkedProjects = linkedProjectsDto;
			OpeningNote = openingNoteDto;
			Calculations = calculationsDto;
			Currency = currencyDto;
			Resources = resourcesDto;
			Schedules = schedulesDto;
			Spread = spreadDto;
			TaxInfo = taxDto;
			TsAndCs = termsAndConditionsDto;
			ProjectDates = datesDto;
			ProjectMessages = projectMessagesDto;
			Workflow = workflowDto;
		}

		#region Properties

		#region Details
		/// <summary>
		/// ProtoMember numbers are the field tags written on the wire; renumbering or reusing one
		/// here or in any section class stops older serialised data from reading back into the
		/// right property.
		/// </summary>
		[ProtoMember(1)]
		[DataMember]
		public Guid ProjectId { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public ProjectPropertiesDetailDto Details { get; set; }
		#endregion

		#region Display
		[ProtoMember(3)]
		[DataMember]
		public ProjectPropertiesDisplayDto Display { get; set; }
		#endregion

		#region CashFlow
		[ProtoMember(4)]
		[DataMember]
		public ProjectPropertiesCashFlowDto CashFlow { get; set; }
		#endregion

		#region LinkedProjects
		[ProtoMember(5)]
		[DataMember]
		public ProjectPropertiesLinkedProjectsDto LinkedProjects { get; set; }
		#endregion

		#region OpeningNote
		[ProtoMember(6)]
		[DataMember]
		public ProjectPropertiesOpeningNoteDto OpeningNote { get; set; }
		#endregion

		#region Calculations
		[ProtoMember(7)]
		[DataMember]
		public ProjectPropertiesCalculationsDto Calculations { get; set; }
		#endregion

		#region Currency
		[ProtoMember(8)]
		[DataMember]
		public ProjectPropertiesCurrencyDto Currency { get; set; }
		#endregion

		#region Resources
		[ProtoMember(9)]
		[DataMember]
		public ProjectPropertiesResourcesDto Resources { get; set; }
		#endregion

		#region Schedules
		[ProtoMember(10)]
		[DataMember]
		public ProjectPropertiesSchedulesDto Schedules { get; set; }
		#endregion

		#region Spread
		[ProtoMember(11)]
		[DataMember]
		public ProjectPropertiesSpreadDto Spread { get; set; }
		#endregion

		#region TaxInfo
		[ProtoMember(12)]
		[DataMember]
		public ProjectPropertiesTaxInformationDto TaxInfo { get; set; }
		#endregion

		#region TsAndCs
		[ProtoMember(13)]
		[DataMember]
		public ProjectPropertiesTermsAndConditionsDto TsAndCs { get; set; }
		#endregion

		#region ProjectDates
		[ProtoMember(14)]
		[DataMember]
		public ProjectPropertiesDatesDto ProjectDates { get; set; }
		#endregion

		#region ProjectMessages
		[ProtoMember(15)]
		[DataMember]
		public ProjectPropertiesProjectMessagesDto ProjectMessages { get; set; }
		#endregion

		#region Workflow
		[ProtoMember(16)]
		[DataMember]
		public ProjectPropertiesWorkflowDto Workflow { get; set; }
		#endregion
		#endregion
	}

	#region Properties DTO

	#region Workflow
	/// <summary>
	/// Holds two independent flags, both false after the parameterless constructor or after reading
	/// a message that omits them.
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class ProjectPropertiesWorkflowDto
	{
		public ProjectPropertiesWorkflowDto()
		{
		}

		public ProjectPropertiesWorkflowDto(bool checkCostEstimatesAreReadOnly, bool finishedCostEstimatesAreReadOnly)
		{
			CheckCostEstimatesAreReadOnly = checkCostEstimatesAreReadOnly;
			FinishedCostEstimatesAreReadOnly = finishedCostEstimatesAreReadOnly;
		}

		[ProtoMember(1)]
		[DataMember]
		public bool CheckCostEstimatesAreReadOnly { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public bool FinishedCostEstimatesAreReadOnly { get; set; }
	}
	#endregion

	#region Dates
	[ProtoContract]
	[DataContract]
	public class ProjectPropertiesDatesDto
	{
		public ProjectPropertiesDatesDto()
		{
		}

		/// <summary>
		/// Every date is nullable, so an unset date is null rather than DateTimeOffset's default
		/// value, and the constructor passes each value through unchanged.
		/// </summary>
		public ProjectPropertiesDatesDto(DateTimeOffset? created, DateTimeOffset? lastModified, DateTimeOffset? submissionDueDate, DateTimeOffset? submittedDate)
		{
			Created = created;
			LastModified = lastModified;
			SubmissionDueDate = submissionDueDate;
			SubmittedDate = submittedDate;
		}

		[ProtoMember(1)]
		[DataMember]
		public DateTimeOffset? Created { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public DateTimeOffset? LastModified { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public DateTimeOffset? SubmissionDueDate { get; set; }

		[ProtoMember(4)]
		[DataMember]
		public DateTimeOffset? SubmittedDate { get; set; }
	}
	#endregion

	#region Details
	[ProtoContract]
	[DataContract]
	public class ProjectPropertiesDetailDto
	{
		public ProjectPropertiesDetailDto()
		{
		}

		/// <summary>
		/// The parameters don't follow the field order: projectNameForReporting is second here but
		/// is field 8, so positional callers must match this signature rather than the property
		/// layout.
		/// </summary>
		public ProjectPropertiesDetailDto(string name, string projectNameForReporting, string tenderNumber, string client, string description, ProjectType projectType, ProjectStatus projectStatus, string projectReferenceCode)
		{
			Name = name;
			ProjectNameForReporting = projectNameForReporting;
			TenderNumber = tenderNumber;
			Client = client;
			Description = description;
			ProjectType = projectType;
			ProjectStatus = projectStatus;
			ProjectReferenceCode = projectReferenceCode;
		}

		[ProtoMember(1)]
		[DataMember]
		public string Name { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public string TenderNumber { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public string Client { get; set; }

		[ProtoMember(4)]
		[DataMember]
		public string Description { get; set; }

		[ProtoMember(5)]
		[DataMember]
		public ProjectType ProjectType { get; set; }

		[ProtoMember(6)]
		[DataMember]
		public ProjectStatus ProjectStatus { get; set; }

		[ProtoMember(7)]
		[DataMember]
		public string ProjectReferenceCode { get; set; }

		[ProtoMember(8)]
		[DataMember]
		public string ProjectNameForReporting { get; set; }
	}
	#endregion

	#region Display
	[ProtoContract]
	[DataContract]
	public class ProjectPropertiesDisplayDto
	{
		/// <summary>
		/// Starts with an empty list so code reading FormattingElements after default construction
		/// doesn't hit null.
		/// </summary>
		public ProjectPropertiesDisplayDto()
		{
			FormattingElements = new List<ProjectPropertiesDisplayFormattingElement>();
		}

		/// <summary>
		/// Keeps the caller's list itself rather than a copy, so later changes to that list show
		/// through this DTO; a null argument leaves the property null.
		/// </summary>
		public ProjectPropertiesDisplayDto(List<ProjectPropertiesDisplayFormattingElement> formattingElements)
		{
			FormattingElements = formattingElements;
		}

		/// <summary>
		/// OverwriteList makes protobuf-net assign a fresh list of the incoming items instead of
		/// appending them to the list already on the property.
		/// </summary>
		[ProtoMember(1, OverwriteList = true)]
		[DataMember]
		public List<ProjectPropertiesDisplayFormattingElement> FormattingElements { get; set; }
	}

	[ProtoContract]
	[DataContract]
	public class ProjectPropertiesDisplayFormattingElement
	{
		public ProjectPropertiesDisplayFormattingElement()
		{
		}

		/// <summary>
		/// The overrideUserPreference argument lands in Override, the only place in this class
		/// where a parameter and its property are named differently.
		/// </summary>
		public ProjectPropertiesDisplayFormattingElement(FormattingElement element, bool overrideUserPreference, SerializableColor colour)
		{
			Element = element;
			Override = overrideUserPreference;
			Colour = colour;
		}

		[ProtoMember(1)]
		[DataMember]
		public FormattingElement Element { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public bool Override { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public SerializableColor Colour { get; set; }
	}
	#endregion

	#region CashFlow
	[ProtoContract]
	[DataContract]
	public class ProjectPropertiesCashFlowDto
	{
		/// <summary>
		/// As in the display section, the parameterless path starts from an empty calendar list,
		/// while the other constructor keeps whatever list it is given, including null.
		/// </summary>
		public ProjectPropertiesCashFlowDto()
		{
			Calendars = new List<CalendarDto>();
		}

		public ProjectPropertiesCashFlowDto(List<CalendarDto> calendars)
		{
			Calendars = calendars;
		}

		[ProtoMember(1, OverwriteList = true)]
		[DataMember]
		public List<CalendarDto> Calendars { get; set; }
	}
	#endregion

	#region LinkedProjects
	[ProtoContract]
	[DataContract]
	public class ProjectPropertiesLinkedProjectsDto
	{
		public ProjectPropertiesLinkedProjectsDto()
		{
		}

		/// <summary>
		/// Holds one linked-project details object, not a list; the parameterless constructor
		/// leaves it null.
		/// </summary>
		public ProjectPropertiesLinkedProjectsDto(LinkProjectDetailsDto linkedProjectInformation)
		{
			LinkedProjectInformation = linkedProjectInformation;
		}

		[ProtoMember(1)]
		[DataMember]
		public LinkProjectDetailsDto LinkedProjectInformation { get; set; }
	}
	#endregion

	#region OpeningNote

	[ProtoContract]
	[DataContract]
	public class ProjectPropertiesOpeningNoteDto
	{
		public ProjectPropertiesOpeningNoteDto()
		{
		}

		/// <summary>
		/// HasOpeningNote is set separately from OpeningNote, so nothing here keeps the flag in
		/// step with whether the text is empty.
		/// </summary>
		public ProjectPropertiesOpeningNoteDto(string openingNote, bool hasOpeningNote)
		{
			OpeningNote = openingNote;
			HasOpeningNote = hasOpeningNote;
		}

		[ProtoMember(1)]
		[DataMember]
		public string OpeningNote { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public bool HasOpeningNote { get; set; }
	}
	#endregion

	#region Calculations
	/// <summary>
	/// Only the private parameterless constructor and the serialisers can create an instance
	/// without supplying every value; once built, the private setters stop other code from changing
	/// any of the five values.
	/// </summary>
	[ProtoContract]
	[DataContract]
	public sealed class ProjectPropertiesCalculationsDto
	{
		/// <summary>
		/// This instance constructor is for ProtoBuf deserialisation
		/// </summary>
		private ProjectPropertiesCalculationsDto()
		{

		}

		/// <summary>
		/// You must call this constructor for creating new instances to prevent Margins being null
		/// </summary>
		public ProjectPropertiesCalculationsDto(bool includeProvisionalSumsInContractValueMargin, bool calculateContractValueMarginsAsOne, bool calculateResourceUnitsPerUnit, bool calculateUnfinishedTotals, ProjectPropertiesMarginDto[] margins)
		{
			// Margins takes the array reference as passed, so the caller and this DTO share the
			// same array.
			IncludeProvisionalSumsInContractValueMargin = includeProvisionalSumsInContractValueMargin;
			CalculateContractValueMarginsAsOne = calculateContractValueMarginsAsOne;
			CalculateResourceUnitsPerUnit = calculateResourceUnitsPerUnit;
			CalculateUnfinishedTotals = calculateUnfinishedTotals;
			Margins = margins;
		}

		[ProtoMember(1)]
		[DataMember]
		public bool IncludeProvisionalSumsInContractValueMargin { get; private set; }

		[ProtoMember(2)]
		[DataMember]
		public bool CalculateContractValueMarginsAsOne { get; private set; }

		[ProtoMember(3)]
		[DataMember]
		public bool CalculateResourceUnitsPerUnit { get; private set; }

		[ProtoMember(4)]
		[DataMember]
		public bool CalculateUnfinishedTotals { get; private set; }

		/// <summary>
		/// The initialiser gives the deserialisation path an empty array when no margins arrive,
		/// because the private constructor sets nothing itself.
		/// </summary>
		[ProtoMember(5)]
		[DataMember]
		public ProjectPropertiesMarginDto[] Margins { get; private set; } = Array.Empty<ProjectPropertiesMarginDto>();
	}

	/// <summary>
	/// Dto for Margin - used in calculations
	/// </summary>
	[ProtoContract]
	[DataContract]
	public sealed class ProjectPropertiesMarginDto : IProjectMarginBase
	{
		//for serialisation
		private ProjectPropertiesMarginDto()
		{

		}

		/// <summary>
		/// Sets all four values at once, the only way outside code can give a margin its Id, Name,
		/// Enabled and Order.
		/// </summary>
		public ProjectPropertiesMarginDto(Guid id, string name, bool enabled, int order)
		{
			Id = id;
			Name = name;
			Enabled = enabled;
			Order = order;
		}

		[ProtoMember(1)]
		[DataMember]
		public Guid Id { get; private set; }

		[ProtoMember(2)]
		[DataMember]
		public string Name { get; private set; }

		[ProtoMember(3)]
		[DataMember]
		public bool Enabled { get; private set; }

		[ProtoMember(4)]
		[DataMember]
		public int Order { get; private set; }

		/// <summary>
		/// Converts an array of any margin type into DTOs by calling the single-item Create on each
		/// element in order, e.g. two margins with Order 1 and 2 become a two-element array holding
		/// the same ids, names, flags and orders; a null array throws ArgumentNullException from
		/// Select.
		/// </summary>
		public static ProjectPropertiesMarginDto[] Create<T>(T[] margins) where T : IProjectMarginBase
		{
			return margins.Select(item => Create(item)).ToArray();
		}

		/// <summary>
		/// Reads the four interface members into a new DTO, so the result no longer depends on the
		/// source object; a null margin throws NullReferenceException.
		/// </summary>
		public static ProjectPropertiesMarginDto Create(IProjectMarginBase margin)
		{
			return new ProjectPropertiesMarginDto(margin.Id, margin.Name, margin.Enabled, margin.Order);
		}
	}
	#endregion

	#region Currency
	[ProtoContract]
	[DataContract]
	public class ProjectPropertiesCurrencyDto
	{
		public ProjectPropertiesCurrencyDto()
		{
			ProjectCurrencies = new List<ProjectCurrencyDto>();
		}

		/// <summary>
		/// The currency list is kept as passed, so this constructor can leave ProjectCurrencies
		/// null where the parameterless one would give an empty list.
		/// </summary>
		public ProjectPropertiesCurrencyDto(string projectBaseCurrency, List<ProjectCurrencyDto> projectCurrencies)
		{
			ProjectBaseCurrency = projectBaseCurrency;
			ProjectCurrencies = projectCurrencies;
		}

		[ProtoMember(1)]
		[DataMember]
		public string ProjectBaseCurrency { get; set; }

		[ProtoMember(2, OverwriteList = true)]
		[DataMember]
		public List<ProjectCurrencyDto> ProjectCurrencies { get; set; }
	}
	#endregion

	#region Resources
	[ProtoContract]
	[DataContract]
	public class ProjectPropertiesResourcesDto
	{
		public ProjectPropertiesResourcesDto()
		{
			// Only the user-column list is created here; ResourceLastModifiedAgeLimit gets its
			// empty dictionary from its own initialiser, which runs for both constructors.
			ResourceUserColumns = new List<ResourceUserColumnDto>();
		}

		/// <summary>
		/// Watch the argument order: enforceUppercaseResourceNames comes fourth and
		/// resourceLastModifiedAgeLimit sixth, and the dictionary passed replaces the empty one
		/// from the property initialiser rather than being merged into it.
		/// </summary>
		public ProjectPropertiesResourcesDto(CalculateResourceSellRateMode calculateResourceSellRateType, bool forceNewResourceNamesToUpper, string otherResourceTypeTitle, bool enforceUppercaseResourceNames, List<ResourceUserColumnDto> resourceUserColumns, Dictionary<ResourceType, int?> resourceLastModifiedAgeLimit)
		{
			CalculateResourceSellRateType = calculateResourceSellRateType;
			ForceNewResourceNamesToUpper = forceNewResourceNamesToUpper;
			OtherResourceTypeTitle = otherResourceTypeTitle;
			EnforceUppercaseResourceNames = enforceUppercaseResourceNames;
			ResourceUserColumns = resourceUserColumns;
			ResourceLastModifiedAgeLimit = resourceLastModifiedAgeLimit;
		}

		[ProtoMember(1)]
		[DataMember]
		public CalculateResourceSellRateMode CalculateResourceSellRateType { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public bool ForceNewResourceNamesToUpper { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public string OtherResourceTypeTitle { get; set; }

		[ProtoMember(4)]
		[DataMember]
		public bool EnforceUppercaseResourceNames { get; set; }

		[ProtoMember(5, OverwriteList = true)]
		[DataMember]
		public List<ResourceUserColumnDto> ResourceUserColumns { get; set; }

		/// <summary>
		/// Tags needn't be contiguous: field 6 is unused in this class and 7 follows 5. Each
		/// ResourceType key maps to a nullable int, so a key can be present with a null value.
		/// </summary>
		[ProtoMember(7)]
		[DataMember]
		public Dictionary<ResourceType, int?> ResourceLastModifiedAgeLimit { get; set; } = new Dictionary<ResourceType, int?>();
	}
	#endregion

	#region Schedules
	[ProtoContract]
	[DataContract]
	public class ProjectPropertiesSchedulesDto
	{
		/// <summary>
		/// The parameterless path starts with an empty column list, and that list stays in place
		/// when a message carries no columns, since OverwriteList only replaces the list when items
		/// arrive.
		/// </summary>
		public ProjectPropertiesSchedulesDto()
		{
			ProjectUserColumns = new List<ProjectUserColumnDto>();
		}

		public ProjectPropertiesSchedulesDto(List<ProjectUserColumnDto> projectUserColumns)
		{
			ProjectUserColumns = projectUserColumns;
		}

		[ProtoMember(1, OverwriteList = true)]
		[DataMember]
		public List<ProjectUserColumnDto> ProjectUserColumns { get; set; }
	}
	#endregion
	#endregion
}
