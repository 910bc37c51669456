/*
 * Project data provider for spreadsheet attachments: all spreadsheets, or the one with a given id.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectAttachments;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;

namespace Calretec.ExpertEstimation.Client.Providers
{
    public interface IProjectAttachmentsProvider : IProjectModelDataProvider
    {
        IEnumerable<SpreadsheetDataModel> Spreadsheets { get; }
        SpreadsheetDataModel GetSpreadsheet(Guid spreadsheetId);
    }
}
