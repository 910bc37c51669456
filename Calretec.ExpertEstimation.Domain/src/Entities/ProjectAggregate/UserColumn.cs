/*
 * A user-defined column with an id, a name, a description and a reference. Its text fields have
 * private setters and are set only by its constructors.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models;
using ProtoBuf;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate
{
	[ProtoContract(Surrogate = typeof(UserColumnSurrogate))]
	public class UserColumn
		: Entity
		, IUserColumn, IUserDefinedColumn
	{
		public UserColumn()
		{

		}

		/// <summary>
		/// Each column built this way gets a new random id.
		/// </summary>
		public UserColumn( string name, string description, string reference )
			: this( Guid.NewGuid(), name , description, reference )
		{

		}

		/// <summary>
		/// Used by JSON to keep a stored id instead of generating one.
		/// </summary>
		[JsonConstructor]
		public UserColumn( Guid id, string name, string description, string reference )
		{
			Name = name;
			Description = description;
			Reference = reference;
			Id = id;
		}

		public string Name { get; private set; }		

		public string Description { get; private set; }

		public string Reference { get; private set; }
	}
}
