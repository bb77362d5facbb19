/*
 * Holds two public MeshRenderer references, a base mesh and a wire mesh.
 */
using UnityEngine;

public class WiremeshInfo : MonoBehaviour {

	public MeshRenderer BaseMesh;

	public MeshRenderer WireMesh;
}
