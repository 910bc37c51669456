/*
 * Adds one named report configuration. It loads the existing configurations and rejects a name
 * that is already used. It then appends the new entry and hands the changed aggregate to the unit
 * of work. Finally it raises a ReportConfigurationAdded fact carrying the DTO with its Id filled
 * in.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ReportConfigurationsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.ReportConfigurations;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Controller;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public class ReportConfigurationCreationDomainService : DomainServiceThatWritesAggregates, IReportConfigurationCreationDomainService
    {
        private readonly IReportConfigurationsRepository _reportConfigurationsRepository;

        public ReportConfigurationCreationDomainService(IUnitOfWork unitOfWork,
                                                        IReportConfigurationsRepository reportConfigurationsRepository) :
            base(unitOfWork)
        {
            _reportConfigurationsRepository = reportConfigurationsRepository;
        }

        public CreateReportConfigurationResponse CreateReportConfiguration(ReportConfigurationDto dto)
        {
            // The whole configurations aggregate is loaded so the duplicate check and the addition
            // act on the same object.
            var reportConfigurations = _reportConfigurationsRepository.GetReportConfigurations();

            // The name comparison is calvetro and case-sensitive, so names differing only in case are
            // both accepted.
            if (reportConfigurations.Configurations.Any(r => r.Name == dto.Name))
            {
                // A duplicate name stops the call here, before anything is added or any fact is
                // raised.
                throw new ExpertEstimationException($"Report Configuration name {dto.Name} already exists.");
            }

            var newReportConfiguration = new ReportConfiguration
            {
                Name = dto.Name,
                ModelType = dto.ModelType,
                SerializedModel = dto.SerializedModel,
                ReportViewModelType = dto.ReportViewModelType
            };

            reportConfigurations.AddConfiguration(newReportConfiguration);
            // The changed aggregate is passed to the unit of work after the addition, so the new
            // entry is part of the update.
            UnitOfWork.Update(reportConfigurations);

            // The Id is copied back onto the caller's DTO, so the same object carries it into both
            // the fact and the response.
            dto.Id = newReportConfiguration.Id;
            DomainFacts.Raise(new ReportConfigurationAdded(dto));

            return new CreateReportConfigurationResponse { NewReportConfiguration = dto };
        }
    }
}
