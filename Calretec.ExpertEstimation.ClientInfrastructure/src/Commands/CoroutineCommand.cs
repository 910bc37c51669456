/*
 * Turns a delegate that builds a coroutine into a usage-tracked command, with the usage action and
 * function name supplied by the caller.
 */
using Serilog;
using System;
using System.Collections;
using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageReporting;
using Calretec.InterApp.UsageReporting;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Commands
{
    public class CoroutineCommand : UsageTrackingCommand
    {
        private readonly Func<IEnumerable<IResult>> _coroutine;

        public CoroutineCommand(Func<IEnumerable<IResult>> coroutine, IUsageLog usageLog, string usageAction, string appFunction)
            : base(usageLog, usageAction, appFunction)
        {
            _coroutine = coroutine;
        }

        protected override void OnExecute(object parameter)
        {
            // The delegate is called on every execution, so each run gets a fresh iterator.
            Coroutine.BeginExecute(_coroutine.Invoke().GetEnumerator());
        }
    }
}
