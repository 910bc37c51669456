/*
 * Whenever a resource's sell rate link to a named cell changes, has the resource values checker
 * check the spreadsheet values of the fact's project.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Check.ExcelLinkValues;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesSellRateNameCellLinks;

public class ReevaluateSpreadsheetValues : 
	EventHandlerBase,
	IHandle<ResourceSellRateLinkedToNamedCellChanged>
{
	private readonly IResourceValuesCheckerDomainService _resourceValuesCheckerDomainService;

	public ReevaluateSpreadsheetValues(
			IUnitOfWork unitOfWork, 
			IResourceValuesCheckerDomainService resourceValuesCheckerDomainService) 
			: base(unitOfWork)
	{
		_resourceValuesCheckerDomainService = resourceValuesCheckerDomainService;
	}

	public void Handle(ResourceSellRateLinkedToNamedCellChanged fact)
	{
		// Only the project id is passed, so the check covers the whole project, not just the
		// changed resource. It runs again for each fact.
		_resourceValuesCheckerDomainService.CheckSpreadsheetValues(fact.ProjectId);
	}
}
