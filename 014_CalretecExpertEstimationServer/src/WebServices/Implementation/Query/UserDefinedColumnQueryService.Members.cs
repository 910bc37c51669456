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
    partial class UserDefinedColumnQueryService
    {
        private readonly IUserDefinedColumnQueryDomainService _userDefinedColumnDomainService;
    }
}
