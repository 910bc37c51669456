/*
 * Extracts zip bytes held in memory into a target folder using SharpZipLib's FastZip, logging and
 * reporting each entry as it starts and finishes.
 */
using ICSharpCode.SharpZipLib.Zip;
using Calretec.ProductSelector.Core.Extensions;
using Calretec.ProductSelector.Core.Models;

namespace Calretec.ProductSelector.Core.Engine;

public sealed class ZipExtractor : IZipExtractor
{
    public void Extract(IProgressReporter progressReporter, byte[] content, string targetPath)
    {
        using var memoryStream = new MemoryStream(content);

        var zipEvents = new FastZipEvents();
        zipEvents.Progress += (sender, args) =>
        {
            // An event with PercentComplete exactly 0 is reported as a start; every other value is
            // reported as finished.
            var message = args.PercentComplete == 0f
                ? $"Started extracting file {args.Name}."
                : $"Finished extracting file {args.Name}.";

            progressReporter.LogAndReport(
                message,
                $"[{nameof(ZipExtractor)}][ExtractZip]",
                LogEntryState.Information);
        };

        // Unpack zip file, overwriting existing files.
        // Notice that: file timestamps are not preserved.
        var fastZip = new FastZip(zipEvents) { CreateEmptyDirectories = true };
        // Existing files are overwritten with no confirm callback, and empty directories are
        // created. Entries whose paths lead outside targetPath are refused. isStreamOwner false
        // leaves disposing the memory stream to the using above.
        fastZip.ExtractZip(
            memoryStream,
            targetPath,
            overwrite: FastZip.Overwrite.Always,
            confirmDelegate: null,
            fileFilter: null,
            directoryFilter: null,
            restoreDateTime: false,
            isStreamOwner: false,
            allowParentTraversal: false);
    }
}
