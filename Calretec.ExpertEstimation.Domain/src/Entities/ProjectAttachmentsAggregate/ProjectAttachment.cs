/*
 * Describes one project attachment: the attachment id, file name, comment, named cell values and
 * an import flag. Only the comment and the flag change through methods. Each of these methods
 * skips an unchanged value and otherwise raises a fact tagged with the project id.
 */
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Facts.ProjectAttachments;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Exceptions;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate
{
	[ProtoContract(Surrogate = typeof(ProjectAttachmentSurrogate))]
	public class ProjectAttachment
		: Entity, IProjectAttachment
	{
		private readonly NamedCellDefineList _namedCellDefineList;

		public ProjectAttachment()
		{
		}

		[JsonConstructor]
		public ProjectAttachment(
			Guid attachmentId,
			string fileName,
			string comment,
			NamedCellDefineList namedCellDefineList,
			bool importNumericNamedCellsOnly)
		{
			AttachmentId = attachmentId;
			Comment = comment;
			FileName = fileName;
			_namedCellDefineList = namedCellDefineList;
			AttachmentByteLength = 0;
			ImportNumericNamedCellsOnly = importNumericNamedCellsOnly;
		}

		public Guid AttachmentId { get; }
		public int AttachmentByteLength { get; }
		public string Comment { get; protected set; }
		public string FileName { get; }
		public bool ImportNumericNamedCellsOnly { get; set; }
		public NamedCellDefineList NamedCellDefineList => _namedCellDefineList;

		public void SetComment(Guid projectId, string comment)
		{
			if (Comment == comment)
			{
				return;
			}

			// Comments up to 1000 characters are accepted, and null or empty clears the comment.
			// The equality check runs first, so resending an unchanged comment longer than that
			// returns without throwing.
			if (!string.IsNullOrEmpty(comment) && comment.Length > 1000)
			{
				throw new ExpertEstimationException("The comment for attachments must be less than 1000 characters");
			}

			Comment = comment;

			DomainFacts.Raise(new ProjectAttachmentCommentsUpdated(projectId, this));
		}

		/// <summary>
		/// The property also has a public setter, but only this method raises the update fact.
		/// </summary>
		public void SetImportNumericNamedCellsOnly(Guid projectId, bool importNumericNamedCellsOnly)
		{
			if (ImportNumericNamedCellsOnly == importNumericNamedCellsOnly)
			{
				return;
			}

			ImportNumericNamedCellsOnly = importNumericNamedCellsOnly;

			DomainFacts.Raise(new ProjectAttachmentImportNumericNamedCellsOnlyUpdated(projectId, this));
		}
	}
}
