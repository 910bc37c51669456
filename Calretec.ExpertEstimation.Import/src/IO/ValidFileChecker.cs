/*
 * Yields a message when the project file name cannot be imported; the only rule checked is that
 * the name holds no full stop.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Import.IO
{
    public class ValidFileChecker : IValidFileChecker
    {
        private readonly IFileNameResolver _fileNameResolver;

        public ValidFileChecker(IFileNameResolver fileNameResolver)
        {
            _fileNameResolver = fileNameResolver;
        }

        public IEnumerable<string> Check()
        {
            // Only the last extension is removed, so Proj.v2.EE3 leaves Proj.v2 and is rejected.
            var file = Path.GetFileNameWithoutExtension(_fileNameResolver.GetFileName(DbfFile.Bases));
            if (file.Contains("."))
                yield return "The project file name contains a full stop and cannot be imported.";
        }
    }
}
