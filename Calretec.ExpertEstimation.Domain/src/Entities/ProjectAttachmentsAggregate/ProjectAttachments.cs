/*
 * Holds all attachments of one project as a single aggregate. AddProjectAttachment builds an
 * attachment, appends it and raises an added fact. DeleteProjectAttachment removes attachments by
 * entity id. It raises a removed fact and returns the removed items only when something was
 * actually removed.
 */
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Facts.ProjectAttachments;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate
{
	[ProtoContract(Surrogate = typeof(ProjectAttachmentsSurrogate))]
	public class ProjectAttachments
		: OneToOneAggregateOfAProject
	{
		private readonly List<ProjectAttachment> _items;

		public ProjectAttachments()
		{
			_items = new List<ProjectAttachment>();
		}

		public ProjectAttachments(Guid projectId)
			: base(projectId)
		{
			_items = new List<ProjectAttachment>();
		}

		[JsonConstructor]
		public ProjectAttachments(
			Guid projectId,
			IEnumerable<ProjectAttachment> items)
			: this(projectId)
		{
			if (items != null)
			{
				_items.AddRange(items);
			}
		}

		public virtual IEnumerable<IProjectAttachment> Items => _items;

		public IProjectAttachment AddProjectAttachment(
			Guid projectId,
			Guid id,
			Guid attachmentId,
			string fileName,
			string comment,
			NamedCellDefineList namedCellDefineList,
			bool importNumericNamedCellsOnly = false)
		{
			// An empty id is replaced with a new one; any other id is used as given, with no check
			// for an attachment that already has it.
			if (id == Guid.Empty)
			{
				id = Guid.NewGuid();
			}
			
			var attachment =
				new ProjectAttachment(attachmentId, fileName, comment, namedCellDefineList, importNumericNamedCellsOnly)
				{
					Id = id
				};

			_items.Add(attachment);

			DomainFacts.Raise(new ProjectAttachmentAdded(projectId, new[] { attachment }));

			return attachment;
		}

		/// <summary>
		/// Always generates a new entity id and leaves importNumericNamedCellsOnly false.
		/// </summary>
		public virtual IProjectAttachment AddProjectAttachment(
			Guid projectId,
			Guid attachmentId,
			string fileName,
			string comment,
			NamedCellDefineList namedCellDefineList)
		{
			return AddProjectAttachment(projectId, Guid.NewGuid(), attachmentId, fileName, comment, namedCellDefineList);
		}

		public virtual IProjectAttachment[] DeleteProjectAttachment(
			Guid projectId,
			Guid[] ids)
		{
			// A null or empty id list returns an empty array and raises no fact.
			if (ids == null || !ids.Any())
			{
				return new IProjectAttachment[0];
			}

			// Copied with ToArray before removing, because removing from _items while the Where
			// query still reads it would throw InvalidOperationException. Ids that match no item
			// are ignored.
			var removables = _items.Where(i => ids.Contains(i.Id)).ToArray();

			removables.ForEach(i =>
			{
				_items.Remove(i);
			});

			if (!removables.Any())
			{
				return new IProjectAttachment[0];
			}

			var itemsRemoved = removables.Cast<IProjectAttachment>().ToArray();

			DomainFacts.Raise(new ProjectAttachmentsRemoved(projectId, itemsRemoved));

			return itemsRemoved;
		}
	}
}
