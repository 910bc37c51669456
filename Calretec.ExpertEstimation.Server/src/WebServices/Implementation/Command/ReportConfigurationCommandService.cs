/*
 * Turns report-configuration removal and creation requests into calls on the deletion and creation
 * domain services. Each call is wrapped in ExecuteWork from CommandServiceBase, which gets the
 * unit-of-work factory and the lock manager from the constructor. The request is only unpacked
 * inside the lambda, so reading the request and calling the domain service both happen when
 * ExecuteWork invokes the delegate.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    public class ReportConfigurationCommandService : CommandServiceBase, IReportConfigurationCommandService
    {
        private readonly IReportConfigurationDeletionDomainService _reportConfigurationDeletionDomainService;
        private readonly IReportConfigurationCreationDomainService _reportConfigurationCreationDomainService;
        public ReportConfigurationCommandService(
            IReportConfigurationDeletionDomainService reportConfigurationDeletionDomainService,
            IReportConfigurationCreationDomainService reportConfigurationCreationDomainService,
            Func<IUnitOfWork> unitOfWorkFactory,
            ILockManager lockManager
        ) : base(unitOfWorkFactory, lockManager)
        {
            _reportConfigurationDeletionDomainService = reportConfigurationDeletionDomainService;
            _reportConfigurationCreationDomainService = reportConfigurationCreationDomainService;
        }

        public RemoveReportConfigurationResponse RemoveReportConfigurations(RemoveReportConfigurationsRequest request)
        {
            // ToArray copies the requested IDs into an array before the deletion service sees
            // them; a null ConfigurationIdsToRemove makes ToArray throw ArgumentNullException
            // inside the delegate.
            return ExecuteWork(() => _reportConfigurationDeletionDomainService.RemoveReportConfigurations(request.ConfigurationIdsToRemove.ToArray()));
        }

        public CreateReportConfigurationResponse CreateReportConfiguration(CreateReportConfigurationRequest request)
        {
            // The new configuration is passed on as received, with no copy or check at this level.
            return ExecuteWork(() => _reportConfigurationCreationDomainService.CreateReportConfiguration(request.NewReportConfiguration));
        }
    }
}
