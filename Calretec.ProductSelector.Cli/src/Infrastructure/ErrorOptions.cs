/*
 * Lists three error actions: exit, copy error to clipboard, open log file.
 */
namespace Calretec.ProductSelector.Cli.Infrastructure
{
    public enum ErrorOptions
    {
        Exit,
        CopyErrorToClipboard,
        OpenLogFile
    }
}
