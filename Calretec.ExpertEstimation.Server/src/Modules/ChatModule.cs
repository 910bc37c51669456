using System.IO;
using Autofac;
using Calretec.ExpertEstimation.Domain.Repositories.Conversations;
using Storage.Contexts;
using Storage.Interfaces;

namespace Calretec.ExpertEstimation.Server.Modules
{
    public class ChatModule:Module
    {
        static readonly string _dbLocation;

        static ChatModule()
        {
            _dbLocation = Path.Combine(FolderPaths.AncillaryDatabase, "ChatData.db");
            // RunInMemory defaults to false when absent. Setting UseInMemoryDatabase in code
            // before Load also switches to memory, since Load reads the flag then.
            if (ApplicationConfigurationHelper.GetValueOrDefault("RunInMemory", false))
            {
                SetUseInMemory();
            }
        }
        public static void SetUseInMemory()
        {
            UseInMemoryDatabase = true;
        }

        public static bool UseInMemoryDatabase { get; set; }

        protected override void Load(ContainerBuilder builder)
        {
            // setup chat repository 
            if(UseInMemoryDatabase)
            {
                // Single instance per closed type, so in-memory chat data lasts only for the
                // container's lifetime.
                builder.RegisterGeneric(typeof(InMemoryDataContext<>)).As(typeof(IDataContext<>)).SingleInstance();    
            }
            else
            {
                // Must run before the generic DataContext registration is resolved; the connection
                // string is set as a side effect keyed to the database file path. Only this server
                // process opens the chat database, one operation at a time, so direct mode.
                Storage.Constants.CreateConnectionString(_dbLocation, Storage.LiteDbConnectionMode.Direct);
                builder.RegisterGeneric(typeof(DataContext<>)).As(typeof(IDataContext<>)).SingleInstance();
            }
        }
    }
}
