using UnityEngine;

public class MathsHelper {
	[System.Serializable]
	public class Range {
		public float min;
		public float max;
	}

	/// <summary>
	/// Multiplies two vectors axis by axis.
	/// </summary>
	public static Vector3 MultiplyVector3(Vector3 a, Vector3 b) {
		return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
	}
}
