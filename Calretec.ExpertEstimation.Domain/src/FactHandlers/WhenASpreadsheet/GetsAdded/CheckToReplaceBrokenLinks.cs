/*
 * When a spreadsheet is added, relinks resources whose base or sell rate cell identifier refers to
 * a spreadsheet of the same name, pointing them at the new spreadsheet id. Matching is by name
 * only, so any identifier naming that sheet is rewritten, whatever spreadsheet id it held.
 */
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using Calretec.ExpertEstimation.Domain.Facts.Spreadsheets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASpreadsheet.GetsAdded
{
	public class CheckToReplaceBrokenLinks : EventHandlerBase, IHandle<SpreadsheetAdded>
	{
		private readonly IResourceScheduleRepository _resourceScheduleRepository;
		
		
		public CheckToReplaceBrokenLinks(IUnitOfWork unitOfWork, IResourceScheduleRepository resourceScheduleRepository) : base(unitOfWork)
		{
			_resourceScheduleRepository = resourceScheduleRepository;
		}

		public void Handle(SpreadsheetAdded fact)
		{
			var resourceSchedule = _resourceScheduleRepository.GetForWrite(fact.ProjectId, UnitOfWork);

			// Each query checks only its own identifier, so a resource linked on both rates
			// appears in both and has both updated.
			var updatableResourcesWithBrokenBaseRateCellIdentifierLinks = resourceSchedule.GetResourcesOfType<IUpdatableBaseResource>().Where(r => r.BaseRateExcelCellIdentifier.IsNotNull() && r.BaseRateExcelCellIdentifier.SpreadsheetName == fact.SpreadsheetName);
			var updatableResourcesWithBrokenSellRateCellIdentifierLinks = resourceSchedule.GetResourcesOfType<IUpdatableBaseResource>().Where(r => r.SellRateExcelCellIdentifier.IsNotNull() && r.SellRateExcelCellIdentifier.SpreadsheetName == fact.SpreadsheetName);

			// A new ExcelCellIdentifier replaces the old one. It keeps the old NameCell and takes
			// the fact's spreadsheet id and name, so the cell reference stays the same while the
			// sheet link changes.
			updatableResourcesWithBrokenBaseRateCellIdentifierLinks.ForEach(r => r.SetBaseRateExcelCellIdentifier(fact.ProjectId, new ExcelCellIdentifier(fact.SpreadsheetId, fact.SpreadsheetName, r.BaseRateExcelCellIdentifier.NameCell)));
			updatableResourcesWithBrokenSellRateCellIdentifierLinks.ForEach(r => r.SetSellRateExcelCellIdentifier(fact.ProjectId, new ExcelCellIdentifier(fact.SpreadsheetId, fact.SpreadsheetName, r.SellRateExcelCellIdentifier.NameCell)));
		}
	}
}
