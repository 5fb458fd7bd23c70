// Stand-in for UnityScript's library: what the scripts call.
namespace UnityScript.Lang;

public static class Extensions
{
	public static int get_length(System.Array a) => a.Length;
}
