/*
 * Every frame, sets the main camera's chromatic aberration to PingPong(Time.time, 100), sweeping
 * from 0 up to 100 and back.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class WeirdCameraStuff : MonoBehaviour 
{
	public VignetteAndChromaticAberration chromatic_Vignette;

	void Update () 
	{
			chromatic_Vignette = Camera.main.GetComponent<VignetteAndChromaticAberration>();
			chromatic_Vignette.chromaticAberration = Mathf.PingPong(Time.time, 100);
	}
}
