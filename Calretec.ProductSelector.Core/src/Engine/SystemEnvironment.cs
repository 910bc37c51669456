/*
 * Sets an environment variable at the requested scope; any exception is logged with the value and
 * target, then swallowed, so callers see no failure.
 */
using Serilog;
using System;

namespace Calretec.ProductSelector.Core.Engine;

public sealed class SystemEnvironment : ISystemEnvironment
{
    public void SetEnvironmentVariable(
        string variable,
        string value,
        EnvironmentVariableTarget target)
    {
        try
        {
            Environment.SetEnvironmentVariable(variable, value, target);
        }
        catch (Exception e)
        {
            Log.Error(e, "Failed to set Environment variable for server exe {value} {target}",
                value, target);
        }
    }
}
