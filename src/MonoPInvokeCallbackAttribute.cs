/*
 * Marker attribute taking a type argument; the constructor stores nothing.
 */
using System;
public sealed class MonoPInvokeCallbackAttribute : Attribute {
	public MonoPInvokeCallbackAttribute (Type type) {
	}
}
