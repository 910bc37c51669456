/*
 * Finds the conflicts that pasting user defined column clipboard models into resources or into
 * schedules would cause. It passes the items to the query domain service and wraps the conflicts
 * that service reports in a response.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.UserDefinedColumns;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Shared.Requests;
using Calretec.ExpertEstimation.WebServices.Shared.Responses;
using Calretec.ExpertEstimation.Domain.Services.Query;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
	public sealed partial class UserDefinedColumnQueryService : IUserDefinedColumnQueryService
	{
		#region IUserDefinedColumnQueryService Members

		/// <summary>
		/// Captured once in the constructor, so every call on this instance uses the project that
		/// was current when the instance was built, not the one current at call time.
		/// </summary>
		private readonly Guid _projectId;

		public UserDefinedColumnQueryService(ICurrentContext currentContext, IUserDefinedColumnQueryDomainService userDefinedColumnDomainService)
		{
			_projectId = currentContext.ProjectId;
			_userDefinedColumnDomainService = userDefinedColumnDomainService;
		}

		public GetConflictsResponse<UserDefinedColumnConflictDto> GetResourceConflicts(GetConflictsRequest<UserDefinedColumnClipboardModel> request)
		{
			return BuildConflictsResponse(_userDefinedColumnDomainService.GetResourceConflicts(_projectId, request.ItemsToPaste));
		}

		public GetConflictsResponse<UserDefinedColumnConflictDto> GetScheduleConflicts(GetConflictsRequest<UserDefinedColumnClipboardModel> request)
		{
			return BuildConflictsResponse(_userDefinedColumnDomainService.GetScheduleConflicts(_projectId, request.ItemsToPaste));
		}

		#endregion

		/// <summary>
		/// The sequence is stored as given, without ToList, so any deferred work in it runs only
		/// when the response's Conflicts is enumerated.
		/// </summary>
		private static GetConflictsResponse<UserDefinedColumnConflictDto> BuildConflictsResponse(IEnumerable<UserDefinedColumnConflictDto> conflicts)
		{
			return new GetConflictsResponse<UserDefinedColumnConflictDto>
			{
				Conflicts = conflicts
			};
		}
	}
}
