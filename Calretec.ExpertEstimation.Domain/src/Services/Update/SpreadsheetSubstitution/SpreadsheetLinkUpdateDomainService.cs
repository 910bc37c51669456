/*
 * Exposes three spreadsheet substitution operations behind one service. Each request is passed
 * unchanged to its own injected service, and that service's SubstituteSpreadsheetResponse is
 * returned as is. The unit of work only goes to the base class and none of these methods use it,
 * so validation, persistence and error reporting all happen in the delegated services.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Spreadsheets;

namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetSubstitution
{
	public class SpreadsheetLinkUpdateDomainService : DomainServiceThatWritesAggregates, ISpreadsheetLinkUpdateDomainService
	{
		private readonly ISubstituteSpreadsheetsUpdateDomainService _substituteSpreadsheetsUpdateDomainService;
		private readonly ISubstituteSpecificSpreadsheetNamedCellsUpdateDomainService
			_substituteSpecificSpreadsheetNamedCellsUpdateDomainService;

		private readonly ISubstituteNamedCellsUpdateDomainService _substituteNamedCellsUpdateDomainService;

		/// <summary>
		/// The three substitution services are stored without null checks, so a missing one only
		/// surfaces when its method is called.
		/// </summary>
		public SpreadsheetLinkUpdateDomainService(ISubstituteSpreadsheetsUpdateDomainService substituteSpreadsheetsUpdateDomainService,
			ISubstituteSpecificSpreadsheetNamedCellsUpdateDomainService substituteSpecificSpreadsheetNamedCellsUpdateDomainService,
			ISubstituteNamedCellsUpdateDomainService substituteNamedCellsUpdateDomainService,
			IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
			_substituteSpreadsheetsUpdateDomainService = substituteSpreadsheetsUpdateDomainService;
			_substituteSpecificSpreadsheetNamedCellsUpdateDomainService = substituteSpecificSpreadsheetNamedCellsUpdateDomainService;
			_substituteNamedCellsUpdateDomainService = substituteNamedCellsUpdateDomainService;
		}
		public SubstituteSpreadsheetResponse SubstituteSpreadsheets(RequestBase<SubstituteSpreadsheetRequest> request)
		{
			return _substituteSpreadsheetsUpdateDomainService.SubstituteSpreadsheets(request);
		}

		/// <summary>
		/// Element-specific substitution goes to the service whose interface refers to named cells,
		/// not to the general spreadsheet substitution service.
		/// </summary>
		public SubstituteSpreadsheetResponse SubstituteSpreadsheetOnSpecificElements(RequestBase<SubstituteSpreadsheetsForSpecificElementsRequest> request)
		{
			return _substituteSpecificSpreadsheetNamedCellsUpdateDomainService.SubstituteSpreadsheetOnSpecificElements(request);
		}

		public SubstituteSpreadsheetResponse SubstituteNamedCells(RequestBase<SubstituteNamedCellsRequest> request)
		{
			return _substituteNamedCellsUpdateDomainService.SubstituteNamedCells(request);
		}
	}
}
