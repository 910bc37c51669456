using System.Collections.Generic;
using System.Windows;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Commands;
using Calretec.InterApp.UsageReporting;

namespace Calretec.ExpertEstimation.Client.Commands
{
    /// <summary>
    /// Closes the client's main window; the window's closing handler asks for confirmation and
    /// tidies up before the application exits.
    /// </summary>
    public class QuitCommand : BaseRibbonCommand
    {
        public QuitCommand(IUsageLog usageLog)
            : base(null, "Exit", 200, "X", usageLog, true, "Close Expert Estimation.")
        {
        }

        protected override IEnumerable<IResult> ExecuteCoroutine()
        {
            Caliburn.Micro.Execute.OnUIThread(() => Application.Current?.MainWindow?.Close());
            yield break;
        }
    }
}
