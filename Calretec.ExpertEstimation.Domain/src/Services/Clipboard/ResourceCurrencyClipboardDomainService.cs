/*
 * Builds the currency part of a resource's clipboard model from the project's base currency and
 * its list of currencies.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Services.Query;

namespace Calretec.ExpertEstimation.Domain.Services.Clipboard
{
	public class ResourceCurrencyClipboardDomainService : DomainService, IResourceCurrencyClipboardDomainService
	{
		#region Dependency Injected
		private readonly ICurrencyQueryDomainService _currencyQueryDomainService;
		#endregion

		#region Constructor
		public ResourceCurrencyClipboardDomainService(ICurrencyQueryDomainService currencyQueryDomainService)
		{
			_currencyQueryDomainService = currencyQueryDomainService;
		}
		#endregion

		#region Public Methods
		public ResourceCurrencyClipboardModel ToClipboardModel(Guid projectId, string resourceCurrency)
		{
			var projectBaseCurrency = _currencyQueryDomainService.GetProjectBaseCurrency(projectId);
			var projectCurrencies = _currencyQueryDomainService.GetProjectCurrencies(projectId);
			// Codes are compared as exact, case-sensitive strings; an unknown or null code leaves
			// currency null.
			var currency = projectCurrencies.FirstOrDefault(c => c.CurrencyCode == resourceCurrency);

			// When no project currency matches, both conversion rates default to 1. For example, a
			// resource in a code the project lacks is copied as if one unit equals one
			// base-currency unit.
			var clipboardModel = new ResourceCurrencyClipboardModel
			{
				ProjectBaseCurrencyCode = projectBaseCurrency,
				CurrencyCode = resourceCurrency,
				BaseCurrencyToCurrency = currency == null ? 1 : currency.BaseCurrencyToCurrency,
				CurrencyToBaseCurrency = currency == null ? 1 : currency.CurrencyToBaseCurrency
			};

			return clipboardModel;
		}
		#endregion
	}
}
