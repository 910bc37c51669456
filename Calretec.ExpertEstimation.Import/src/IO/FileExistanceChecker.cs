/*
 * Reports, as readable messages, which expected data and memo files are missing from disk. For
 * each DbfFile value, the resolver supplies the data file path and the memo path is derived from
 * it. Each missing file yields one message, so an empty sequence means every file was found.
 */
using System.Collections.Generic;
using System.IO;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Import.Model;

namespace Calretec.ExpertEstimation.Import.IO
{
    public class FileExistanceChecker : IFileExistanceChecker
    {
        private readonly IFileNameResolver _fileNameResolver;
        private readonly IFileWrapper      _fileWrapper;

        public FileExistanceChecker(IFileNameResolver fileNameResolver, IFileWrapper fileWrapper)
        {
            _fileNameResolver = fileNameResolver;
            _fileWrapper = fileWrapper;
        }

        public IEnumerable<string> Check()
        {
            foreach (var file in EnumerableExtensions.GetAll<DbfFile>())
            {
                var name = _fileNameResolver.GetFileName(file);
                // Only the extension is swapped, e.g. ProjRS3.RES becomes ProjRS3.FPT.
                var memoFilename = Path.ChangeExtension(name, "FPT");

                if (!_fileWrapper.Exists(name))
                    yield return "The '{0}' data file, '{1}', could not be found".FormatWith(file.ToDescription(), name);

                if (!_fileWrapper.Exists(memoFilename))
                    yield return "The '{0}' memo file, '{1}', could not be found".FormatWith(file.ToDescription(), memoFilename);
            }
        }
    }
}
