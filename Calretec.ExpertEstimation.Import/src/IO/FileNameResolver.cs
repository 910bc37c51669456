/*
 * Builds the paths of a project's companion files from the path of its main file, by appending a
 * fixed suffix per DbfFile value to a shared root.
 */
using System;
using System.IO;
using Calretec.ExpertEstimation.Import.Model;

namespace Calretec.ExpertEstimation.Import.IO
{
    public class FileNameResolver : IFileNameResolver
    {
        private readonly string _root;

        public FileNameResolver(string eeFile)
        {
            // The root is the directory plus the file name without its extension, e.g.
            // C:\Jobs\Proj.EE3 gives C:\Jobs\Proj, so Resources resolves to C:\Jobs\ProjRS3.RES.
            _root = Path.Combine(Path.GetDirectoryName(eeFile), Path.GetFileNameWithoutExtension(eeFile));
        }

        public string GetFileName(DbfFile file)
        {
            switch (file)
            {
                case DbfFile.Bases       : return _root + ".EE3";
                case DbfFile.Resources   : return _root + "RS3.RES";
                case DbfFile.ScheduleItems: return _root + "SC3.SCH";
                case DbfFile.Activities  : return _root + "CF3.ACT";
                case DbfFile.CostCoding  : return _root + "CC3.CDE";
                case DbfFile.Comparison  : return _root + "CM3.CMP";
                // Any value not listed here throws.
                default                  : throw new ArgumentOutOfRangeException("file");
            }
        }

        public string GetDirectory()
        {
            return Path.GetDirectoryName(_root);
        }
    }
}
