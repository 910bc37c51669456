/*
 * A serializable lease sponsor that renews any lease it sponsors by fifteen minutes each time it
 * is asked.
 */
namespace Calretec.ExpertEstimation.Shell.Core
{
	using System;
	using System.Runtime.Remoting.Lifetime;

	[Serializable]
	public class RemoteSponsor : ISponsor
	{
		public static readonly TimeSpan DefaultLeaseDuration = TimeSpan.FromMinutes(15);

		public TimeSpan Renewal(ILease lease)
		{
			return DefaultLeaseDuration;
		}
	}
}
