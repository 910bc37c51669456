/*
 * Thin contract for setting an environment variable at a given EnvironmentVariableTarget scope.
 */
namespace Calretec.ProductSelector.Core.Engine;

public interface ISystemEnvironment
{
    void SetEnvironmentVariable(
        string variable,
        string value,
        EnvironmentVariableTarget target);
}
