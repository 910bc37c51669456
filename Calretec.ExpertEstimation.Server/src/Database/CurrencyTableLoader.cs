/*
 * Imports the currency table, which ships as an embedded XML resource, into the server lookups at
 * startup. The import happens only when the file's published date is newer than the one stored.
 * GetCurrencyEntries reads the resource bytes and Load deserializes them.
 * CurrencyTableNeedsUpdating compares the two dates through the injected lookups repository. Only
 * then does a fresh lifetime scope supply the importer and unit of work that write and commit the
 * table. Start wraps Run in ServerTaskHelpers.RunAndCatchExceptions, and Run logs failures and
 * rethrows them.
 */
using System;
using System.IO;
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Domain.Repositories;
using ImportExportModel = Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Utils;
using System.Reflection;
using Autofac;
using Serilog;
using Calretec.ExpertEstimation.Domain.Services.ImportExport;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Server.WindowsService;

namespace Calretec.ExpertEstimation.Server.Database
{
    public class CurrencyTableLoader : Domain.Interfaces.IStartWhenAppStarts
    {
        private readonly IServerLookupsRepository _serverLookupsRepository;

        public CurrencyTableLoader(IServerLookupsRepository serverLookupsRepository)
        {
            _serverLookupsRepository = serverLookupsRepository;
        }

        public StartOrder Order => StartOrder.DatabaseScanAfter;

        public void Start()
        {
            ServerTaskHelpers.RunAndCatchExceptions(Run);
        }

        public void Run()
        {
            try
            {
                Log.Information("Loading currency data...");

                var currencyData = GetCurrencyData();
                Load(currencyData);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "An Exception was thrown while Loading Currency data.");
                throw;
            }
        }

        public class CurrencyData
        {
            public byte[] Data { get; set; }
        }

        /// <summary>
        /// This method is static, so the embedded bytes can be read without an instance or a
        /// repository. The resource name must match the manifest name the build gives the embedded
        /// file.
        /// </summary>
        public static CurrencyData GetCurrencyData()
        {
            return new CurrencyData
            {
                Data = GetCurrencyEntries(@"Calretec.ExpertEstimation.Server.Database.CurrencyTable.CurrencyTable.xml")
            };
        }

        private void Load(CurrencyData currencyData)
        {
            // The nested types of Currencies are passed as extra types so the serializer knows
            // them when it reads the document.
            var xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(ImportExportModel.Currencies), typeof(ImportExportModel.Currencies).GetNestedTypes());

            ImportExportModel.Currencies importModel;
            using (var mem = new MemoryStream(currencyData.Data))
            {
                // Malformed XML makes Deserialize throw. The exception leaves Load and reaches
                // Run's catch, which logs it and rethrows it.
                importModel = (ImportExportModel.Currencies)xmlSerializer.Deserialize(mem);
            }

            if (importModel == null)
            {
                Log.Warning("Failed to import currency table.");
                return;
            }

            // The check uses the file's Pblshd string as its published date.
            if(!CurrencyTableNeedsUpdating(importModel.Pblshd))
            {
                Log.Information("Currency data already up to date.");
                return;
            }
            
            Log.Information("Updating currency data...");

            // The scope and unit of work are created only after the date check, so an up-to-date
            // table opens no unit of work.
            using var scope = IoC.Container.BeginLifetimeScope();
            var unitOfWork = scope.Resolve<IUnitOfWork>();
            var importer = scope.Resolve<ICurrencyTableImportExportDomainService>();
            importer.Import(importModel);
            // Nothing the importer changed is persisted until this commit.
            unitOfWork.Commit();
        }
        
        /// <summary>
        /// Reads a whole embedded resource into a byte array. If no resource has that name, the
        /// stream is null and CopyTo throws.
        /// </summary>
        private static byte[] GetCurrencyEntries(string resourceName)
        {
            Stream resource = null;
            try
            {
                resource = typeof(CurrencyTableLoader).Assembly.GetManifestResourceStream(resourceName);
                using (var memoryStream = new MemoryStream())
                {
                    var source = resource;
                    resource = null;
                    source.CopyTo(memoryStream);
                    return memoryStream.ToArray();
                }
            }
            finally
            {
                resource?.Dispose();
            }
        }

        private bool CurrencyTableNeedsUpdating(string filePublishedDate)
        {
            var dbPublishedDate =_serverLookupsRepository.GetLookups().CurrencyLookupTable.PublishedDate;
            // DateTime.Parse throws if the file date cannot be parsed. That stops the load, unlike
            // an unparsable database date, which forces an update.
            DateTime serverPublished = DateTime.Parse(filePublishedDate);
            if(DateTime.TryParse(dbPublishedDate, out DateTime databaseTablePublishedTime))
            {
                //True means the DB table is older
                return serverPublished > databaseTablePublishedTime;
            }
            else
            {
                //We can't parse the time in the DB, so update the table anyway
                return true;
            }
        }
    }
}
