/*
 * Removes report configurations by id from the configurations aggregate, registers the changed
 * aggregate with the unit of work, and raises a ReportConfigurationsRemoved fact for what was
 * removed.
 */
using System;
using Calretec.ExpertEstimation.Domain.Facts.ReportConfigurations;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion
{
	public class ReportConfigurationDeletionDomainService : DomainServiceThatWritesAggregates,
		IReportConfigurationDeletionDomainService
	{
		private readonly IReportConfigurationsRepository _reportConfigurationsRepository;

		public ReportConfigurationDeletionDomainService(IUnitOfWork unitOfWork, IReportConfigurationsRepository reportConfigurationsRepository)
			: base(unitOfWork)
		{
			_reportConfigurationsRepository = reportConfigurationsRepository;
		}

		/// <summary>
		/// The response is returned with no fields set. What was removed is reported only through
		/// the raised fact, which carries the result of RemoveConfigurations rather than the
		/// requested ids.
		/// </summary>
		public RemoveReportConfigurationResponse RemoveReportConfigurations(Guid[] reportConfigurationIds)
		{
			var reportConfigurations = _reportConfigurationsRepository.GetReportConfigurations();
			var response = new RemoveReportConfigurationResponse();
			var configurationsRemoved = reportConfigurations.RemoveConfigurations(reportConfigurationIds);
			UnitOfWork.Update(reportConfigurations);

			DomainFacts.Raise(new ReportConfigurationsRemoved(configurationsRemoved));
			return response;
		}
	}
}
