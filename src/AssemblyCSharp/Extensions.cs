/*
 * Extension helpers return a Unity vector with one component replaced or offset, or rotate a 2D
 * vector. Vector2 and Vector3 are structs, so each helper changes only its own parameter copy. The
 * caller's variable stays as it was until the result is assigned back, as in transform.position =
 * transform.position.SetY(0).
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public  static class Extensions
	{
		
		#region Vector3
		
		public static Vector3 SetX(this Vector3 position, float x)
		{
			position.Set(x, position.y, position.z);
			return position;
		}
		
		public static Vector3 SetY(this Vector3 position, float y)
		{
			position.Set(position.x, y, position.z);
			return position;
		}
		
		public static Vector2 SetX(this Vector2 position, float x)
		{
			position.Set(x, position.y);
			return position;
		}
		
		public static Vector2 SetY(this Vector2 position, float y)
		{
			position.Set(position.x, y);
			return position;
		}
		
		public static Vector3 SetZ(this Vector3 position, float z)
		{
			position.Set(position.x, position.y, z);
			return position;
		}
		
		public static Vector3 IncrementX(this Vector3 position, float x)
		{
			position.Set(position.x+x, position.y, position.z);
			return position;
		}
		
		public static Vector3 IncrementY(this Vector3 position, float y)
		{
			position.Set(position.x, position.y+y, position.z);
			return position;
		}
		
		public static Vector2 IncrementX(this Vector2 position, float x)
		{
			position.Set(position.x+x, position.y);
			return position;
		}
		
		public static Vector2 IncrementY(this Vector2 position, float y)
		{
			position.Set(position.x, position.y+y);
			return position;
		}
		
		public static Vector3 IncrementZ(this Vector3 position, float z)
		{
			position.Set(position.x, position.y, position.z+z);
			return position;
		}
		
		/// <summary>
		/// Rotates counterclockwise by angle in radians, since Mathf.Cos and Mathf.Sin take
		/// radians. For (1, 0) with angle π/2, cos is 0 and sin is 1, so x = 1·0 − 0·1 = 0 and y =
		/// 0·0 + 1·1 = 1, which gives (0, 1).
		/// </summary>
		public static Vector2 Rotate(this Vector2 vec, float angle)
		{
			float cos = Mathf.Cos(angle);
			float sin = Mathf.Sin(angle);

			return new Vector2(vec.x * cos - vec.y * sin, vec.y * cos + vec.x * sin);
		}

		#endregion
	}
}
