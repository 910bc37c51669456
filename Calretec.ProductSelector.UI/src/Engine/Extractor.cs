/*
 * Unpacks a zip archive held in memory into a target directory, turning the library's per-file
 * progress events into reporter messages with a whole-number percentage.
 */
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Calretec.ProductSelector.UI.Engine
{
    public class Extractor : IExtractor
    {
        public void Extract(
            byte[] content,
            string path,
            IProgressReporter reporter)
        {
            using (var stream = new MemoryStream(content))
            {
                var events = new FastZipEvents();
                events.Progress += delegate(object sender, ICSharpCode.SharpZipLib.Core.ProgressEventArgs args)
                                   {
                                       // PercentComplete is a float and the cast truncates, so
                                       // 99.7 is reported as 99.
                                       var progress = (int)args.PercentComplete;
                                       reporter.Report(
                                           string.Format("Extracting file {0} {1}%", args.Name, progress),
                                           progress);
                                   };

                var fastZip = new FastZip(events)
                              {
                                  CreateEmptyDirectories = true
                              };

                // Existing files are always overwritten and the null filters let every entry
                // through; the memory stream is disposed by the enclosing using block.
                fastZip.ExtractZip(stream, path, FastZip.Overwrite.Always, null, null, null, false, false, false);
            }
        }
    }
}
