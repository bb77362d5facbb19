using UnityEngine;

namespace LibNoise.Unity
{
	/// <summary>
	/// Specifies the level of detail for the noise map primitive.
	/// </summary>
	public enum QualityMode
	{
		/// <summary>
		/// Declared in rising order of detail, so Low is the default value.
		/// </summary>
		Low,
		Medium,
		High
	}
}
