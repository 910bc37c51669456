/*
 * Turns a cash flow scenario results fact into a client message. The injected DTO service builds
 * the calculated results for the project, and both the project id and that DTO are queued on the
 * unit of work.
 */
namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenCashFlowScenarioResults.GetCalculated
{
    using Facts.CashFlowScenarios;
    using Dtos.CashFlowScenarios;
    using Interfaces;
    using Services.Dtos;
    using WebServices.Messages.CashFlowScenarios;

    public class QueueMessageToClients : EventHandlerBase, IHandle<CashFlowScenarioResultsCalculatedFact>
    {
        private readonly ICashFlowScenarioResultsDtoDomainService _cashFlowResultsDtoDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork,
            ICashFlowScenarioResultsDtoDomainService cashFlowResultsDtoDomainService)
            : base(unitOfWork)
        {
            _cashFlowResultsDtoDomainService = cashFlowResultsDtoDomainService;
        }

        public void Handle(CashFlowScenarioResultsCalculatedFact fact)
        {
            // The DTO is built from the project id alone; nothing else on the fact is passed to
            // the service.
            CalculatedCashFlowScenarioResultDto resultsDto = _cashFlowResultsDtoDomainService.ToDto(fact.ProjectId);
            UnitOfWork.QueueMessage(new CashFlowScenarioResultsCalculatedMessage(fact.ProjectId, resultsDto));
        }
    }
}
