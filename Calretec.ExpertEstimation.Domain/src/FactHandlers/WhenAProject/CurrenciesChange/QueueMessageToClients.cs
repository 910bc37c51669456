/*
 * Turns project currency and base currency changes into client messages. A currency list change is
 * diffed by currency code into added, kept and removed groups, each converted to a DTO and sent in
 * one queued update; a base currency change is forwarded as is.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.CurrenciesChange
{
	public class QueueMessageToClients : EventHandlerBase, IHandle<ProjectCurrenciesChanged>, IHandle<ProjectBaseCurrencyChanged>
	{
		private readonly IProjectCurrencyDtoDomainService _currencyDtoDomainService;
		public QueueMessageToClients(IUnitOfWork unitOfWork, IProjectCurrencyDtoDomainService currencyDtoDomainService) : base(unitOfWork)
		{
			_currencyDtoDomainService = currencyDtoDomainService;
		}
		public void Handle(ProjectCurrenciesChanged fact)
		{
			// ToDictionary throws if either list holds the same currency code twice.
			var oldCurrencies = fact.OldCurrencies.ToDictionary(k => k.CurrencyCode);
			var newCurrencies = fact.NewCurrencies.ToDictionary(k => k.CurrencyCode);
			var addedCurrencies = newCurrencies.Where(nc => !oldCurrencies.ContainsKey(nc.Key)).Select(c => _currencyDtoDomainService.ToDto(c.Value)).ToArray();
			var removedCurrencies = oldCurrencies.Where(oc => !newCurrencies.ContainsKey(oc.Key)).Select(c => _currencyDtoDomainService.ToDto(c.Value)).ToArray();
			// Codes in both lists go out as changes with their new values even if nothing differs;
			// old {GBP, USD} and new {USD, EUR} give added EUR, changed USD, removed GBP.
			var currencyChanges = newCurrencies.Where(nc => oldCurrencies.ContainsKey(nc.Key)).Select(c => _currencyDtoDomainService.ToDto(c.Value)).ToArray();
			UnitOfWork.QueueMessage(new ProjectCurrenciesUpdatedMessage(fact.ProjectId, addedCurrencies, currencyChanges, removedCurrencies));
		}

		public void Handle(ProjectBaseCurrencyChanged fact)
		{
			UnitOfWork.QueueMessage(new ProjectBaseCurrencyChangedMessage(fact.ProjectId, fact.NewBaseCurrency));
		}
	}
}
