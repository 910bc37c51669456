/*
 * Converts a named cell define from the project attachments aggregate into a SpreadsheetDefineDto.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
	public interface ISpreadsheetDtoDomainService
	{
		SpreadsheetDefineDto ToDto(NamedCellDefine cell);
	}
}
