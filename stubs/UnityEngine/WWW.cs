// Stand-in for Unity: UnityEngine.WWW, only its URL escaping (there is no network here).
using System.Text;
using System.Web;

namespace UnityEngine
{
	public class WWW
	{
		// UTF-8, spaces as '+', other reserved characters as %xx.
		public static string EscapeURL(string s)
		{
			return HttpUtility.UrlEncode(s, Encoding.UTF8);
		}
	}
}
