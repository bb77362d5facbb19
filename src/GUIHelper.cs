/*
 * Converts rects between pixels and fractions of the screen size by dividing or multiplying each
 * component. For example, x 400 on an 800-pixel-wide screen gives 0.5.
 */
using UnityEngine;

public class GUIHelper {
	public static Rect PixelsToScreen (Rect pixelsRect) {
		return new Rect(
			pixelsRect.x / Screen.width,
			pixelsRect.y / Screen.height,
			pixelsRect.width / Screen.width,
			pixelsRect.height / Screen.height);
	}
	public static Rect ScreenToPixels (Rect screenRect) {
		return new Rect(
			screenRect.x * Screen.width,
			screenRect.y * Screen.height,
			screenRect.width * Screen.width,
			screenRect.height * Screen.height);
	}
}
