/*
 * Keeps one process-wide stack of EventHandler callbacks and runs them when the current AppDomain
 * unloads or the process exits. The static constructor creates the shared lock and then the single
 * instance. The instance's constructor subscribes one handler to both events. AddHandler pushes
 * callbacks under that lock, and SingletonDomainUnload walks the stack under the same lock.
 */
#pragma warning disable 1591
#pragma warning disable 109
using System;
using System.Collections;

namespace CrtImplementationDetails
{
	internal class ModuleUninitializer : Stack
	{
		[System.Security.SecuritySafeCritical]
		internal void AddHandler(EventHandler handler)
		{
			bool lockTaken = false;
			// The lockTaken flag lets the finally block release the monitor only if Enter actually
			// acquired it, even if an exception interrupts Enter partway.
			System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				System.Threading.Monitor.Enter(@lock, ref lockTaken);
				// Preparing the delegate at registration means it does not need preparing later,
				// while the unload event is running.
				System.Runtime.CompilerServices.RuntimeHelpers.PrepareDelegate(handler);
				this.Push(handler);
			}
			finally
			{
				if (lockTaken)
					System.Threading.Monitor.Exit(@lock);
			}
		}

		private static object @lock;
		internal static ModuleUninitializer _ModuleUninitializer;

		[System.Security.SecurityCritical]
		static ModuleUninitializer()
		{
			global::CrtImplementationDetails.ModuleUninitializer.@lock = new object();
			global::CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer = new ModuleUninitializer();
		}

		[System.Security.SecuritySafeCritical]
		private ModuleUninitializer()
		{
			EventHandler eventHandler = new EventHandler(this.SingletonDomainUnload);
			System.AppDomain.CurrentDomain.DomainUnload += eventHandler;
			// One delegate serves both events, so whichever event is raised runs every registered
			// handler.
			System.AppDomain.CurrentDomain.ProcessExit += eventHandler;
		}

		[System.Runtime.ConstrainedExecution.PrePrepareMethod]
		[System.Security.SecurityCritical]
		private void SingletonDomainUnload(object source, EventArgs arguments)
		{
			lock (@lock)
			{
				// Stack enumeration starts at the top, so handlers run newest first: push A then
				// B, and B runs before A.
				var enumerator = GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
						((EventHandler)enumerator.Current).Invoke(source, arguments);
				}
				finally
				{
					var disposable = enumerator as IDisposable;
					if (disposable != null)
						disposable.Dispose();
				}
			}
		}
	}
}
#pragma warning restore 109
#pragma warning restore 1591
