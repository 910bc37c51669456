/*
 * Maps a named spreadsheet cell definition to a SpreadsheetDefineDto by copying its name and
 * value.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos;

public class SpreadsheetDtoDomainService : DomainService, ISpreadsheetDtoDomainService
{
    /// <summary>
	/// Creates a SpreadsheetDefineDto from the given named cell
	/// </summary>
    public SpreadsheetDefineDto ToDto(NamedCellDefine cell)
    {
        // A null cell is rejected up front with ArgumentNullException rather than failing on the
        // property reads below.
        if (cell == null)
        {
            throw new ArgumentNullException(nameof(cell));
        }
        return new SpreadsheetDefineDto()
        {
            Name = cell.Name,
            Value = cell.Value,
        };
    }
}
