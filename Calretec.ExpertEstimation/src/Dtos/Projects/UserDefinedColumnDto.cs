/*
 * Describes a user-defined column by id, name, description and reference, and implements
 * IUserDefinedColumn so it can be serialized.
 */
using Calretec.ExpertEstimation.Models;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
	[DataContract]
	[ProtoContract]
	public class UserDefinedColumnDto : IUserDefinedColumn
	{
		public UserDefinedColumnDto()
		{
		}

		/// <summary>
		/// Leaves Id as Guid.Empty. The id-taking overload chains here and then sets Id.
		/// </summary>
		public UserDefinedColumnDto(string name, string description, string reference)
		{
			Description = description;
			Name = name;
			Reference = reference;
		}

		public UserDefinedColumnDto(Guid id, string name, string description, string reference)
			: this(name, description, reference)
		{
			Id = id;
		}

		[DataMember]
		[ProtoMember(1)]
		public Guid Id { get; set; }

		[DataMember]
		[ProtoMember(2)]
		public string Description { get; set; }

		[DataMember]
		[ProtoMember(3)]
		public string Name { get; set; }

		[DataMember]
		[ProtoMember(4)]
		public string Reference { get; set; }
	}
}
