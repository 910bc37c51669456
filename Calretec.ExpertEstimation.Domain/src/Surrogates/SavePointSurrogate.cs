/*
 * Serializes a save point: its identity, creation time, name, description, computed values and
 * details of an attached payload. Converting from SavePoint passes the creation date into the
 * DateTimeOffsetSurrogate parameter and converts Results through SavePointValues into
 * SavePointValuesSurrogate. Converting back uses the SavePoint constructor, which takes no id, and
 * then sets Id in an object initializer.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate;
using Calretec.ExpertEstimation.Serialization.Surrogates;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
	[ProtoContract]
	public class SavePointSurrogate
	{
		[ProtoMember(1)]
		public Guid Id { get; }
		[ProtoMember(2)]
		public DateTimeOffsetSurrogate UtcCreatedDate { get; }
		[ProtoMember(3)]
		public string Name { get; }
		[ProtoMember(4)]
		public string Description { get; }
		[ProtoMember(5)]
		public SavePointValuesSurrogate Results { get; }
		[ProtoMember(6)]
		public Guid AttachmentId { get; }
		[ProtoMember(7)]
		public int AttachmentByteLength { get; }
		[ProtoMember(8)]
		public bool AttachmentIncludesSavePoints { get; }

		public SavePointSurrogate()
		{
		}

		public SavePointSurrogate(
			Guid id,
			DateTimeOffsetSurrogate utcCreatedDate,
			string name,
			string description,
			SavePointValuesSurrogate results,
			Guid attachmentId,
			int attachmentByteLength,
			bool attachmentIncludesSavePoints)
		{
			Id = id;
			UtcCreatedDate = utcCreatedDate;
			Name = name;
			Description = description;
			Results = results;
			AttachmentId = attachmentId;
			AttachmentByteLength = attachmentByteLength;
			AttachmentIncludesSavePoints = attachmentIncludesSavePoints;
		}

		public static implicit operator SavePointSurrogate(SavePoint value)
		{
			if (value is null)
			{
				return null;
			}

			// Results is cast to SavePointValues so that SavePointValuesSurrogate's implicit
			// operator can take it.
			return
				new SavePointSurrogate(
					value.Id,
					value.UtcCreatedDate,
					value.Name,
					value.Description,
					(SavePointValues)value.Results,
					value.AttachmentId,
					value.AttachmentByteLength,
					value.AttachmentIncludesSavePoints);
		}

		public static implicit
			operator SavePoint(SavePointSurrogate value)
		{
			if (value is null)
			{
				return null;
			}

			// Id is assigned after construction because the constructor does not accept it.
			// Without the initializer, the rebuilt SavePoint would not carry the serialized id.
			return
				new SavePoint(
					value.UtcCreatedDate,
					value.Name,
					value.Description,
					(SavePointValues)value.Results,
					value.AttachmentId,
					value.AttachmentByteLength,
					value.AttachmentIncludesSavePoints)
				{ Id = value.Id };
		}
	}
}
