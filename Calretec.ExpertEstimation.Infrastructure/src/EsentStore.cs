/*
 * Wraps one named ESENT instance. Configuration for the working directory is applied before Init,
 * so Initialise must run before sessions from OpenSession can work. Dispose releases the instance
 * once and ignores later calls.
 */
using System;

using JetInstance = Microsoft.Isam.Esent.Interop.Instance;
using JetSession = Microsoft.Isam.Esent.Interop.Session;

namespace Calretec.ExpertEstimation.Infrastructure
{
  public class EsentStore : IDisposable
  {
    private readonly string _workingDirectory;
    private readonly JetInstance _instance;
    private bool _disposed;

    public EsentStore(string name, string workingDirectory)
    {
      _workingDirectory = workingDirectory;
      _instance = new JetInstance(name);
    }

    public void Initialise()
    {
      EsentConfiguration.Apply(_instance, _workingDirectory);
      _instance.Init();
    }

    public JetSession OpenSession()
    {
      return new JetSession(_instance);
    }

    public void Dispose()
    {
      if (_disposed)
      {
        return;
      }

      _instance.Dispose();

      _disposed = true;
    }
  }
}
