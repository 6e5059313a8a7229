using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small helpers. Angles are in degrees, 0 along +x, counterclockwise.
/// </summary>
public static class H
{
	public static Vector2 PolarVector2(float length, float degrees)
	{
		float radians = degrees * Mathf.Deg2Rad;
		return new Vector2(Mathf.Cos(radians) * length, Mathf.Sin(radians) * length);
	}

	public static float VectorAngle(Vector2 vector)
	{
		return Mathf.Atan2(vector.y, vector.x) * Mathf.Rad2Deg;
	}

	/// <summary>
	/// The square root spreads the points evenly over the disc.
	/// </summary>
	public static Vector2 RandomVector2(float radius)
	{
		return PolarVector2(radius * Mathf.Sqrt(Random.Range(0f, 1f)), Random.Range(0f, 360f));
	}

	public static Color WithAlpha(this Color color, float alpha)
	{
		color.a = alpha;
		return color;
	}

	public static void SetZLocalPosition(this Transform transform, float z)
	{
		Vector3 position = transform.localPosition;
		position.z = z;
		transform.localPosition = position;
	}

	public static T GetRandomElement<T>(this IList<T> list)
	{
		return list[Random.Range(0, list.Count)];
	}
}
