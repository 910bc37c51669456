/*
 * Result returned by ImportAsync: success, or one of two error values.
 */
namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions;

public enum ImportActionResult
{
    Success = 0,
    ErrorContinue = 10,
    ErrorExit = 20,
}
