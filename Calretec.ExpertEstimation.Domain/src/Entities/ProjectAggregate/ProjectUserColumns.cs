/*
 * Keeps a project's user-defined columns in two ordered lists, one for the schedule and one for
 * resources, and exposes them read-only. Each setter validates the incoming set before touching
 * anything: it must be non-null, with no repeated reference and no repeated name. The setter then
 * snapshots the old list, replaces the contents, and raises a domain fact carrying the project id
 * together with the old and new columns.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate
{
	[ProtoContract( Surrogate = typeof( ProjectUserColumnsSurrogate ) )]
	public class ProjectUserColumns
		: Entity, IGetPersisted
	{
		private readonly List<UserColumn> _scheduleUserColumns
			= new List<UserColumn>();

		private readonly List<UserColumn> _resourceUserColumns
			= new List<UserColumn>();

		public ProjectUserColumns()
		{

		}

		[JsonConstructor]
		public ProjectUserColumns( IEnumerable<UserColumn> scheduleUserColumns
			, IEnumerable<UserColumn> resourceUserColumns )
		{
			// A null argument makes AddRange throw ArgumentNullException. No duplicate validation
			// is done on this path.
			_scheduleUserColumns.AddRange( scheduleUserColumns );
			_resourceUserColumns.AddRange( resourceUserColumns );
		}

		public IReadOnlyCollection<UserColumn> ScheduleUserColumns
			=> _scheduleUserColumns;

		public IReadOnlyCollection<UserColumn> ResourceUserColumns
			=> _resourceUserColumns;

		public void SetScheduleUserColumns( Guid projectId, IEnumerable<UserColumn> userColumns )
		{
			// Validation runs before any change, so a rejected set leaves the columns untouched
			// and raises no fact. The sequence is enumerated by both checks and again by AddRange.
			ValidatedIncomingUserColumnCollection( userColumns );

			// The snapshot must be taken before Clear, or the fact's old value would be empty. The
			// new value passed is the live list rather than a copy.
			var oldValue = _scheduleUserColumns.ToArray();
			_scheduleUserColumns.Clear();
			_scheduleUserColumns.AddRange( userColumns );
			DomainFacts.Raise( new ProjectUserColumnsChanged( projectId, oldValue, _scheduleUserColumns ) );
		}

		public void SetResourceUserColumns( Guid projectId, IEnumerable<UserColumn> userColumns )
		{
			ValidatedIncomingUserColumnCollection( userColumns );

			var oldValue = _resourceUserColumns.ToArray();
			_resourceUserColumns.Clear();
			_resourceUserColumns.AddRange( userColumns );
			DomainFacts.Raise( new ResourceUserColumnsChanged( projectId, oldValue , _resourceUserColumns ) );
		}

		private void ValidatedIncomingUserColumnCollection( IEnumerable<UserColumn> userColumns )
		{
			if( userColumns == null )
			{
				throw new ExpertEstimationException( "User Columns is null" );
			}

			// References are checked first, then names. If a set such as [A/r1, A/r1] repeats
			// both, the error reports only the references.
			ValidateNoDuplicateName( userColumns );
			ValidateNoDuplicateReference( userColumns );
		}

		/// <summary>
		/// Groups by Name and throws if any name occurs more than once. Duplicate names are joined
		/// with commas in the message.
		/// </summary>
		private void ValidateNoDuplicateReference( IEnumerable<UserColumn> userColumns )
		{
			var duplicated = userColumns.GroupBy( i => i.Name )
				.Where( g => g.Count() > 1 )
				.Select( i => i.Key ).ToArray();

			if( duplicated.Any() )
			{
				throw new ExpertEstimationException( $"Cannot set columns as duplicates exist for the following names: {string.Join( ",", duplicated )}" );
			}
		}

		private void ValidateNoDuplicateName( IEnumerable<UserColumn> userColumns )
		{
			// Groups by Reference, so two columns with a null reference also count as duplicates.
			var duplicated = userColumns.GroupBy( i => i.Reference )
				.Where( g => g.Count() > 1 )
				.Select( i => i.Key ).ToArray();

			if( duplicated.Any() )
			{
				throw new ExpertEstimationException( $"Cannot set columns as duplicates exist for the following references: {string.Join(",", duplicated)}" );
			}
		}
	}
}
