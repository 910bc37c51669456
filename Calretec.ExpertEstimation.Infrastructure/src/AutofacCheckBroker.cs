/*
 * Sends a check to every ICarryOutChecks registered for its type, which it resolves from the
 * current unit of work's Autofac context, after writing a verbose log line.
 */
using System.Collections.Generic;
using Autofac;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Checks;
using Serilog;

namespace Calretec.ExpertEstimation.Infrastructure
{
    public class AutofacCheckBroker : ICheckBroker
    {
        public void Check<TCheck>(TCheck check)
            where TCheck : ICheck
        {
            LogCheck(check);

            // Carriers run in resolution order; with none registered nothing happens, and an
            // exception skips the carriers that remain.
            var carriersOut = UnitOfWork.GetComponentContext().Resolve<IEnumerable<ICarryOutChecks<TCheck>>>();
            foreach (var carryOut in carriersOut)
            {
                carryOut.Check(check);
            }
        }
        private void LogCheck(ICheck check)
        {
            if (check is ProjectRelatedCheck projectRelatedCheck)
                Log.Verbose("Server raised check {factType} for Project {projectId}", check.GetType(), projectRelatedCheck.ProjectId);
            else
                Log.Verbose("Server raised check {factType}", check.GetType());
        }
    }
}
