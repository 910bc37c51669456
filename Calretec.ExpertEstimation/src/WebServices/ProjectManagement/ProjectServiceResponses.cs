/*
 * Response contracts returned by the project management service operations, each marked for both
 * DataContract serialization and protobuf-net. Every concrete response overrides the ErrorMessages
 * and InfoMessages members it inherits from ResponseBase, tags them 1000 and 1001 and starts them
 * as empty lists, which leaves the low tags free for the fields of each operation. The import
 * responses share an abstract base whose fields protobuf-net carries with each derived type
 * through its subtype includes. File contents travel as byte arrays, while validation results and
 * export options travel as string lists and DTOs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.ImportExport;
using Calretec.ExpertEstimation.ImportExport.Coins;
using Calretec.ExpertEstimation.WebServices.ProjectManagement.ExportToCoins;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.ProjectManagement
{
	/// <summary>
	/// Protobuf-net writes each derived import response as a nested message under tag 1, 2 or 3 of
	/// this base's message. These numbers share one field space with the base members below, so
	/// they must not change or be reused, or stored data and existing peers will read as the wrong
	/// subtype.
	/// </summary>
	[ProtoContract]
	[DataContract]
	[ProtoInclude(1, typeof(ImportCatsDataResponse))]
	[ProtoInclude(2, typeof(ImportProjectIntoFolderResponse))]
	[ProtoInclude(3, typeof(ImportProjectResponse))]
	public abstract class ProjectImportResponseBase : ResponseBase
	{
		/// <summary>
		/// The base's own members start at 100, which keeps them clear of the subtype include tags
		/// above, so more includes can be added below 100 without a clash.
		/// </summary>
		[DataMember]
		[ProtoMember(100)]
		public ReturnStatus Status { get; set; }

		[DataMember]
		[ProtoMember(101)]
		public string Error { get; set; }

		/// <summary>
		/// Nullable, so when no project id is set the field is left out of the message and reads
		/// back as null rather than as a Guid value.
		/// </summary>
		[DataMember]
		[ProtoMember(102)]
		public Guid? ProjectId { get; set; }

		/// <summary>
		/// Protobuf-net runs the constructor before reading and writes nothing for an empty list,
		/// so an instance sent with no warnings still reads back as an empty list rather than null.
		/// DataContractSerializer does not run initializers, so on that path an absent member can
		/// come back null.
		/// </summary>
		[DataMember]
		[ProtoMember(103)]
		public List<string> Warnings { get; set; } = new List<string>();

		[DataMember]
		[ProtoMember(104)]
		public string ErrorWithStackTrace { get; set; }
	}

	/// <summary>
	/// This response and the four creation responses after it add no fields of their own and only
	/// bind the inherited message lists to tags 1000 and 1001. Any other result data comes from
	/// ProjectCreatedResponseBase.
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class CreateNewProjectResponse : ProjectCreatedResponseBase
	{
		/// <summary>
		/// The override is declared on the concrete type so that the serialization attributes sit
		/// on the type being written. The initializer gives each instance its own empty list, and
		/// protobuf-net adds incoming messages to that list.
		/// </summary>
		[DataMember]
		[ProtoMember(1000)]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	[ProtoContract]
	[DataContract]
	public class CreateNewExpertProjectResponse : ProjectCreatedResponseBase
	{
		[DataMember]
		[ProtoMember(1000)]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	[ProtoContract]
	[DataContract]
	public class CreateNewProjectBasedOnResponse : ProjectCreatedResponseBase
	{
		[DataMember]
		[ProtoMember(1000)]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	[ProtoContract]
	[DataContract]
	public class CreateNewProjectBasedOnSavePointResponse : ProjectCreatedResponseBase
	{
		[DataMember]
		[ProtoMember(1000)]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	[ProtoContract]
	[DataContract]
	public class CreateProjectAsACopyResponse : ProjectCreatedResponseBase
	{
		[DataMember]
		[ProtoMember(1000)]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	/// <summary>
	/// Each concrete import response must also be listed in a ProtoInclude on
	/// ProjectImportResponseBase, or protobuf-net cannot carry it through the base type as this
	/// subtype.
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class ImportProjectResponse : ProjectImportResponseBase
	{
		[DataMember]
		[ProtoMember(1000)]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	[ProtoContract]
	[DataContract]
	public class ImportProjectIntoFolderResponse : ProjectImportResponseBase
	{
		[DataMember]
		[ProtoMember(1000)]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	[ProtoContract]
	[DataContract]
	public class ImportCatsDataResponse : ProjectImportResponseBase
	{
		[DataMember]
		[ProtoMember(1000)]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	[ProtoContract]
	[DataContract]
	public class ExportProjectResponse : ResponseBase
	{
		/// <summary>
		/// A repeated bytes field in which each inner array is one element. OverwriteList makes the
		/// deserialized value replace the initial empty array instead of being merged into it, and
		/// the initializer keeps the property non-null when nothing is sent.
		/// </summary>
		[DataMember]
		[ProtoMember(1, OverwriteList = true)]
		public byte[][] Data { get; set; } = Array.Empty<byte[]>();

		[DataMember]
		[ProtoMember(2)]
		public string ProjectName { get; set; }

		[DataMember]
		[ProtoMember(1000)]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	[ProtoContract]
	[DataContract]
	public class DeleteProjectsResponse : ResponseBase
	{
		/// <summary>
		/// Keyed by project Guid, so a dictionary holds at most one deletion result for each
		/// project.
		/// </summary>
		[DataMember]
		[ProtoMember(1)]
		public Dictionary<Guid, ProjectDeleteResultDto> DeletionResults { get; set; } = new Dictionary<Guid, ProjectDeleteResultDto>();

		[DataMember]
		[ProtoMember(1000)]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	[ProtoContract]
	[DataContract]
	public class CreateNewFolderResponse : ResponseBase
	{
		/// <summary>
		/// Not nullable, so an unset id reads back as the default Guid value and not as null, and
		/// callers cannot tell the two apart from this field alone.
		/// </summary>
		[DataMember]
		[ProtoMember(1)]
		public Guid ProjectFolderId { get; set; }

		[DataMember]
		[ProtoMember(1000)]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	/// <summary>
	/// This response and the next two carry no payload, so a caller learns the outcome only from
	/// the inherited message lists.
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class DeleteFolderResponse : ResponseBase
	{
		[DataMember]
		[ProtoMember(1000)]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	[ProtoContract]
	[DataContract]
	public class UpdateFolderNameResponse : ResponseBase
	{
		[DataMember]
		[ProtoMember(1000)]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	[ProtoContract]
	[DataContract]
	public class UpdateProjectsUseOfFolderResponse : ResponseBase
	{
		[DataMember]
		[ProtoMember(1000)]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	[ProtoContract]
	[DataContract]
	public class GetJobpacExportOptionsResponse : ResponseBase
	{
		/// <summary>
		/// Unlike the lists, this has no initializer, so it stays null until a sender sets it.
		/// </summary>
		[DataMember]
		[ProtoMember(1)]
		public JobpacExportOptionsDto Options { get; set; }

		[DataMember]
		[ProtoMember(1000)]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	[ProtoContract]
	[DataContract]
	public class GetCoinsExportOptionsResponse : ResponseBase
	{
		[DataMember]
		[ProtoMember(1)]
		public CoinsExportOptionsDto Options { get; set; }

		[DataMember]
		[ProtoMember(1000)]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	[ProtoContract]
	[DataContract]
	public class ValidateProjectForExportToJobpacResponse : ResponseBase
	{
		/// <summary>
		/// Plain strings kept apart from the inherited ErrorMessages. A caller has to read both to
		/// see every problem the response reports.
		/// </summary>
		[DataMember]
		[ProtoMember(1)]
		public List<string> ValidationMessages { get; set; } = new List<string>();

		[DataMember]
		[ProtoMember(1000)]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	[ProtoContract]
	[DataContract]
	public class ValidateProjectForExportToCoinsResponse : ResponseBase
	{
		/// <summary>
		/// Errors and Warnings are separate lists at tags 1 and 2, so a caller can tell the two
		/// severities apart without parsing the text.
		/// </summary>
		[DataMember]
		[ProtoMember(1)]
		public List<string> Errors { get; set; } = new List<string>();

		[DataMember]
		[ProtoMember(2)]
		public List<string> Warnings { get; set; } = new List<string>();

		[DataMember]
		[ProtoMember(1000)]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	[ProtoContract]
	[DataContract]
	public class JobpacExportResponse : ResponseBase
	{
		/// <summary>
		/// Sent as a single bytes field. OverwriteList makes the received bytes replace the initial
		/// empty array instead of being appended to it.
		/// </summary>
		[DataMember]
		[ProtoMember(1, OverwriteList = true)]
		public byte[] ExportData { get; set; } = Array.Empty<byte>();

		[DataMember]
		[ProtoMember(1000)]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	[ProtoContract]
	[DataContract]
	public class CoinsExportResponse : ResponseBase
	{
		/// <summary>
		/// A reference type with no initializer, so it is null unless the sender fills it in.
		/// </summary>
		[DataMember]
		[ProtoMember(1)]
		public CoinsExportModel Model { get; set; }

		[DataMember]
		[ProtoMember(1000)]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}


	[ProtoContract]
	[DataContract]
	public class ExpertProjectExportOptionsResponse : ResponseBase
	{
		/// <summary>
		/// Starts empty so that a response without code sets still reads back under protobuf-net as
		/// an empty list rather than null.
		/// </summary>
		[DataMember]
		[ProtoMember(1)]
		public List<EntitySelectionDto> CodeSets { get; set; } = new List<EntitySelectionDto>();

		/// <summary>
		/// Nullable and not tied to ActiveScenarioName in this type, so the id and the name can
		/// each be present or absent on their own.
		/// </summary>
		[DataMember]
		[ProtoMember(2)]
		public Guid? ActiveScenarioId { get; set; }

		[DataMember]
		[ProtoMember(3)]
		public string ActiveScenarioName { get; set; }

		[DataMember]
		[ProtoMember(1000)]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	[ProtoContract]
	[DataContract]
	public class ValidateProjectForExportToExpertProjectResponse : ResponseBase
	{
		[DataMember]
		[ProtoMember(1)]
		public List<string> ValidationMessages { get; set; } = new List<string>();

		[DataMember]
		[ProtoMember(1000)]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	[ProtoContract]
	[DataContract]
	public class ExportToExpertProjectResponse : ResponseBase
	{
		/// <summary>
		/// Same shape and tag as JobpacExportResponse.ExportData: one bytes field that replaces the
		/// initial empty array when it is read.
		/// </summary>
		[DataMember]
		[ProtoMember(1, OverwriteList = true)]
		public byte[] ExportData { get; set; } = Array.Empty<byte>();

		[DataMember]
		[ProtoMember(1000)]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	/// <summary>
	/// No payload. The outcome of the rehydration reaches the caller only through the two inherited
	/// message lists.
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class RehydrateArchivedProjectResponse : ResponseBase
	{
		[DataMember]
		[ProtoMember(1000)]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	[ProtoContract]
	[DataContract]
	public class GetArchivedProjectDataResponse : ResponseBase
	{
		/// <summary>
		/// One bytes field. The empty-array initializer keeps Data non-null when nothing is sent,
		/// and OverwriteList makes received bytes replace it instead of being appended to it.
		/// </summary>
		[DataMember]
		[ProtoMember(1, OverwriteList = true)]
		public byte[] Data { get; set; } = Array.Empty<byte>();

		[DataMember]
		[ProtoMember(1000)]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}
}
