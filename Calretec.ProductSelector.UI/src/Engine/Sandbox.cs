/*
 * Runs a delegate inside a fresh AppDomain whose probing paths cover a given install location and
 * the current application's folder. Execute creates the domain, stores the location, the delegate
 * and any extra values as domain data, then uses DoCallBack to run a static method there. That
 * method loads the location's matching .exe assemblies from their bytes and invokes the delegate.
 * The generic variant also stores the delegate's return value under ResultsKey, reads it back in
 * the caller's domain and converts it with a caller-supplied function before unloading. Unload
 * failures are ignored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Policy;

namespace Calretec.ProductSelector.UI.Engine
{
    public class Sandbox
    {
        #region Properties

        /// <summary>
        /// These keys are shared between Execute and the sandboxed callback; the generic class uses
        /// the same strings.
        /// </summary>
        public static string InstallationDirectoryKey = "InstallationDirectory";
        public static string ResultActionKey = "DependencyResultAction";
        public static string ResultsKey = "DependencyResults";

        private Action _sandBoxAction;

        #endregion

        #region Methods

        public void Execute(string path, Action sandboxAction, IDictionary<string, MarshalByRefObject> args = null)
        {
            _sandBoxAction = sandboxAction;

            // ApplicationBase becomes the drive root and PrivateBinPath lists paths relative to
            // it, since probing paths are resolved under the application base; e.g. path
            // C:\Apps\Prod\bin gives root C:\ and the entry Apps\Prod\bin.
            var appRoot = new DirectoryInfo(path).Root.ToString();

            var appSetup = new AppDomainSetup
            {
                ApplicationBase = appRoot,
                PrivateBinPath = path.Replace(appRoot, string.Empty) + ";" + AppDomain.CurrentDomain.BaseDirectory.Replace(appRoot, string.Empty)
            };

            var appDomain = AppDomain.CreateDomain(GenerateRandomName(), default(Evidence), appSetup);
            // The delegate is serialized into the new domain, so its target must be serializable
            // or marshal by reference; a static method only needs its assembly to be loadable
            // there.
            appDomain.SetData(InstallationDirectoryKey, path);
            appDomain.SetData(ResultActionKey, _sandBoxAction);

            if (args != null && args.Any())
            {
                foreach (var param in args)
                {
                    // Each extra value is a MarshalByRefObject, so the sandbox gets a proxy to the
                    // caller's object rather than a copy.
                    appDomain.SetData(param.Key, param.Value);
                }
            }

            // DoCallBack gets a static method because no instance state crosses domains;
            // everything the callback needs is read from domain data.
            appDomain.DoCallBack(ExecuteSandboxedAction);

            try
            {
                // If the unload fails, the exception is ignored and the domain stays loaded.
                AppDomain.Unload(appDomain);
            }
            catch (CannotUnloadAppDomainException)
            {

            }
        }
        private static string GenerateRandomName() => Convert.ToBase64String(Guid.NewGuid().ToByteArray()).Replace("=", "").Replace("+", "");
        private static void ExecuteSandboxedAction()
        {
            // Files are chosen by path substrings and the .exe extension and loaded from their
            // bytes, so the sandbox doesn't hold the files on disk open.
            var assemblies = Directory
                .GetFiles(AppDomain.CurrentDomain.GetData(Sandbox.InstallationDirectoryKey).ToString())
                .Where(f => !f.Contains(Engine.CalretecAssembly.ExcludeStartingWith) &&
                            f.Contains(Engine.CalretecAssembly.Identifier) &&
                            f.EndsWith(".exe"))
                .Select(File.ReadAllBytes);

            foreach (var assembly in assemblies)
            {
                AppDomain.CurrentDomain.Load(assembly);
            }

            ((Action)AppDomain.CurrentDomain.GetData(ResultActionKey)).Invoke();
        }

        #endregion
    }
    public class Sandbox<TResult, TSandboxActionResult> where TSandboxActionResult : class
    {
        #region Properties

        public static string InstallationDirectoryKey = "InstallationDirectory";
        public static string ResultActionKey = "DependencyResultAction";
        public static string ResultsKey = "DependencyResults";

        private Func<TSandboxActionResult> _sandBoxAction;

        #endregion

        #region Methods

        public TResult Execute(string path, Func<TSandboxActionResult> sandboxAction, Func<TSandboxActionResult, TResult> resultProcessingAction)
        {
            _sandBoxAction = sandboxAction;

            var appRoot = new DirectoryInfo(path).Root.ToString();
            
            var appSetup = new AppDomainSetup
            {
                ApplicationBase = appRoot,
                PrivateBinPath = path.Replace(appRoot, string.Empty) + ";" + AppDomain.CurrentDomain.BaseDirectory.Replace(appRoot, string.Empty)
            };

            var appDomain = AppDomain.CreateDomain(GenerateRandomName(), default(Evidence), appSetup);
            appDomain.SetData(InstallationDirectoryKey, path);
            appDomain.SetData(ResultActionKey, _sandBoxAction);
            appDomain.DoCallBack(ExecuteSandboxedAction);

            // Reading the result with "as" gives null if the callback stored nothing or stored a
            // different type, and the processing function then receives null.
            var remoteResults = appDomain.GetData(ResultsKey) as TSandboxActionResult;
            // Processing runs before the unload, so remote results can still be reached while they
            // are copied.
            var localResults  = resultProcessingAction.Invoke(remoteResults);

            try
            {
                AppDomain.Unload(appDomain);
            }
            catch (CannotUnloadAppDomainException)
            {

            }

            return localResults;
        }
        private static string GenerateRandomName() => Convert.ToBase64String(Guid.NewGuid().ToByteArray()).Replace("=", "").Replace("+", "");
        private static void ExecuteSandboxedAction()
        {
            var assemblies = Directory
                .GetFiles(AppDomain.CurrentDomain.GetData(InstallationDirectoryKey).ToString())
                .Where(f => !f.Contains(Engine.CalretecAssembly.ExcludeStartingWith) && 
                            f.Contains(Engine.CalretecAssembly.Identifier) &&
                            f.EndsWith(".exe"))
                .Select(File.ReadAllBytes);

            foreach (var assembly in assemblies)
            {
                AppDomain.CurrentDomain.Load(assembly);
            }

            var results = ((Func<TSandboxActionResult>)AppDomain.CurrentDomain.GetData(ResultActionKey)).Invoke();
            // The stored value crosses back to the caller's domain, so it must be serializable or
            // a MarshalByRefObject.
            AppDomain.CurrentDomain.SetData(ResultsKey, results);
        }

        #endregion
    }
}
