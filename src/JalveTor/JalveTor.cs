/*
 * Adds Detail extension methods that format a Vector2 or Vector3 as a parenthesised,
 * comma-separated list of its components.
 */
using UnityEngine;

/// <summary>
/// Extension
/// </summary>
namespace JalveTor
{
	public static class JalveTor
	{
		public static string Detail(this Vector2 vec)
		{
			return string.Format("({0}, {1})", vec.x, vec.y);
		}
		public static string Detail(this Vector3 vec)
		{
			return string.Format("({0}, {1}, {2})", vec.x, vec.y, vec.z);
		}
	}
}
