/*
 * Writes normal messages to standard output and errors to standard error, logging each through
 * Serilog at Information or Error level.
 */
using System;
using Calretec.ExpertEstimation.Constants;
using Serilog;

namespace Calretec.ExpertEstimation.Import
{
    public class Output : IOutput
    {
        public void WriteOutput(string message)
        {
            Console.WriteLine(message);
            Log.Information(message);
        }

        public void WriteError(string message)
        {
            Console.Error.WriteLine(message);
            Log.Error(message);
        }
    }
}
