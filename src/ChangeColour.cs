/*
 * Tints the first renderer found under rootIdentity with colour on state entry.
 */
using UnityEngine;

public class ChangeColour : StateBase {

	public Color colour;

	public Renderer mainRenderer;

	public override void Awake()
	{
		base.Awake();
		// Overwrites any renderer set in the inspector.
		mainRenderer = rootIdentity.GetComponentInChildren<Renderer>();
	}

	public override void OnStateEnter(Object sender)
	{
		base.OnStateEnter(sender);
		mainRenderer.material.color = colour;
	}
}
