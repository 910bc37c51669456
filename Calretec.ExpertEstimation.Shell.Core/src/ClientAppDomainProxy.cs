/*
 * Loads a client assembly from a path, creates its one exported entry-point type and launches it
 * with the shell and server details, first sponsoring the shell's remoting lease so it stays
 * reachable.
 */
namespace Calretec.ExpertEstimation.Shell.Core
{
	using System;
	using System.Linq;
	using System.Reflection;
	using System.Runtime.Remoting;
	using System.Runtime.Remoting.Lifetime;

	using Calretec.ExpertEstimation.Shell.Contracts;

	public sealed class ClientAppDomainProxy : MarshalByRefObject
	{
		public void LaunchExpertEstimation(
			IExpertEstimationShell shell,
			string name,
			string uri,
			string clientPath,
			Guid? projectId)
		{
			// The cast throws unless the shell is a MarshalByRefObject.
			KeepAlive((MarshalByRefObject)shell);

			var server = new ServerDetails(name, uri);
			var entryPoint = GetEntryPoint(clientPath);

			if (!projectId.HasValue)
			{
				entryPoint.Launch(shell, server);
			}
			else
			{
				entryPoint.Launch(shell, server, projectId.Value);
			}
		}

		private static IExpertEstimationEntryPoint GetEntryPoint(string clientPath)
		{
			var clientAssembly = Assembly.LoadFile(clientPath);

			// Single throws when the assembly exports zero or several types implementing the
			// entry-point interface.
			var entryPointType = clientAssembly
				.GetExportedTypes()
				.Single(t => typeof(IExpertEstimationEntryPoint).IsAssignableFrom(t));

			return (IExpertEstimationEntryPoint)Activator.CreateInstance(entryPointType);
		}

		private static void KeepAlive(MarshalByRefObject obj)
		{
			ILease lease = (ILease)RemotingServices.GetLifetimeService(obj);
			lease.Register(new RemoteSponsor(), RemoteSponsor.DefaultLeaseDuration);
		}
	}
}
