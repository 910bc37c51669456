/*
 * Sends a fact to every IHandle registered for its type, resolved from the current unit of work's
 * Autofac context, and logs it first when verbose logging is on, except for ShardChanged.
 */
using Autofac;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using System.Linq;
using Serilog;
using Serilog.Events;

namespace Calretec.ExpertEstimation.Infrastructure
{
    public class AutofacFactBroker : IFactBroker
    {
        public void Raise<TFact>(TFact fact) where TFact : IFact
        {
            if (Log.IsEnabled(LogEventLevel.Verbose))
                LogFact(fact);

            var handlers = UnitOfWork.GetComponentContext().Resolve<IHandle<TFact>[]>();

            // The test is on the type argument. A handler without IOrderFactHandlers counts as 0,
            // and the stable sort keeps ties in resolution order, so orders 5, none and -1 run as
            // -1, none, 5.
            if (typeof(TFact) == typeof(ProjectBeingCreated))
            {
                handlers = handlers.OrderBy(x => x is IOrderFactHandlers orderHandler ? orderHandler.HandleOrder : 0).ToArray();
            }

            foreach (var handler in handlers)
            {
                handler.Handle(fact);
            }
        }

        private static void LogFact(IFact fact)
        {
            if (fact is ShardChanged)
                return;

            if (fact is IProjectRelatedFact projectRelatedFact)
                Log.Verbose("Server raised fact {factType} for Project {projectId}",fact.GetType(),projectRelatedFact.ProjectId);
            else
                Log.Verbose("Server raised fact {factType}", fact.GetType());
        }
    }
}
