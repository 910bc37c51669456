using System;
using System.Linq;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.Dtos.Spreadsheets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetSubstitution;
using Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetValueSync;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    partial class SpreadsheetLinksCommandService
    {
        private readonly ISpreadsheetLinkUpdateDomainService _spreadsheetLinkUpdateDomainService;
        private readonly ISyncSpreadsheetLinksUpdateDomainService _syncSpreadsheetLinksUpdateDomainService;
    }
}
