// Stand-in for Unity's legacy networking (UnityEngine): every NetworkView in the scene is a peer of the others.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum RPCMode { Others, All }

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RPC : Attribute { }

	public class NetworkView : Behaviour
	{
		/// <summary>Calls the [RPC] method on the other peers' objects, and with All on this one too.</summary>
		public void RPC(string name, RPCMode mode, params object[] args)
		{
			foreach (NetworkView peer in Engine.Components<NetworkView>().ToList())
			{
				if (peer == this && mode != RPCMode.All) continue;
				foreach (MonoBehaviour b in peer.gameObject.components.OfType<MonoBehaviour>().ToList())
				{
					MethodInfo m = Engine.Method(b.GetType(), name);
					if (m != null && m.IsDefined(typeof(RPC))) Engine.Invoke(b, m, args);
				}
			}
		}
	}
}
