// Stand-in for Unity: assets loaded by path, as the host registered them (Engine.AddResource).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Resources
	{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object asset;
			return assets.TryGetValue(path, out asset) ? asset : null;
		}
	}
}
