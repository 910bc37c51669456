/*
 * Opens the DBF file behind an entity type, read-only and in shared mode, with the DBFCDX driver.
 * The file is located through the attribute on the type and the file name resolver. The RDD code
 * page is set to 28591 once, in the static constructor, before any instance can open a file.
 */
using System;
using System.Reflection;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Import.IO;
using Calretec.ExpertEstimation.Import.Model;
using Sytarix;
using SytarixRTFuncs;
using SytarixVORDDClasses;
using DbServer = Sytarix.VO.DbServer;

namespace Calretec.ExpertEstimation.Import.Sytarix
{
    public class DbServerFactory : IDbServerFactory
    {
        private const string DriverName = "DBFCDX";
        private const uint Iso8859_1Codepage = 28591;

        private readonly IFileNameResolver _fileNameResolver;

        static DbServerFactory()
        {
            SytarixRTFuncs.Functions.SetRddCodePage(Iso8859_1Codepage);
        }

        public DbServerFactory(IFileNameResolver fileNameResolver)
        {
            _fileNameResolver = fileNameResolver;
        }

        /// <summary>
        /// T must carry DbfFileAttribute, or InvalidOperationException is thrown. The attribute's
        /// File value is passed to the resolver to get the path. The caller must close the returned
        /// DbServer.
        /// </summary>
        public DbServer Create<T>()
        {
            var attribute = typeof(T).GetCustomAttribute<DbfFileAttribute>();

            if (attribute == null)
            {
                throw new InvalidOperationException($"Type {typeof(T).Name} must be marked with the {nameof(DbfFileAttribute)}");
            }

            var fileName = _fileNameResolver.GetFileName(attribute.File);

            return new DbServer(
                fileName,     // DatabaseName
                true,         // ReadOnly
                true,         // SharedMode
                DriverName   // DriverName
            );
        }
    }
}
