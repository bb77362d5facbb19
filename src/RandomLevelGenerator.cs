/*
 * Builds a level of prefabs under parent. Each generation destroys parent's children and creates a
 * fresh root object. It then either samples Perlin noise on a 3D grid or lays out a randomized 2D
 * grid of pieces. Start runs one generation, or in debug mode a coroutine that regenerates at a
 * fixed interval. In noise mode, cells whose value falls inside the threshold range either spawn a
 * prefab or are sent to a tile-map receiver, and that receiver is told when generation finishes.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Per-axis bounds passed to Random.Range; serializable so they can be edited in the Inspector.
/// </summary>
[System.Serializable]
public class RandomVector3Range {
	public Vector3 min;
	public Vector3 max;
}

public class RandomLevelGenerator : MonoBehaviour {
	
	public GameObject[] thingsToSpawn;
	public Transform parent;
	private GameObject rootGO;
	public string rootName = "Generated Level";
	public bool usePerlinNoise;
	public MathsHelper.Range spawnPerlinThreshold;
	public Vector3 perlinDensity;
	public Vector3 minimumSpacedAmount;
	public Vector3 startPosition;
	public Vector3 perlinStartPosition;
	public int totalPieces;
	public bool centerPieces;
	public Vector3 numberOfPiecesScalar;
	public MathsHelper.Range rotationRange;
	public RandomVector3Range randomPosition;
	public RandomVector3Range randomScale;
	public Vector3 minimumScale;
	public int randomSeed;
	public bool DebugRegenerateContinuously;
	public float DebugRegenerateFrequency = 1.0f;
	public LibNoise.Unity.Generator.Perlin perlin;

	// Use this for initialization
	public void Start () {
		perlin = new LibNoise.Unity.Generator.Perlin();
		if (DebugRegenerateContinuously) {
			StartCoroutine(GenerateLevelContinuous());
		} else {
			GenerateLevel();
		}
	}

	public IEnumerator GenerateLevelContinuous () {
		while(true) {
			GenerateLevel();
			yield return new WaitForSeconds(DebugRegenerateFrequency);
		}
	}

	public void GenerateLevel () {
		// Destroy takes effect at the end of the frame, so the child count and indexes stay stable
		// while this loop runs.
		for (int i = 0; i < parent.transform.GetChildCount(); i++) {
			Destroy(parent.transform.GetChild(i).gameObject);
		}

		rootGO = new GameObject (rootName);
		rootGO.transform.parent = parent.transform;

		if (usePerlinNoise) {
			Perlin ();
		} else {
			RandomGenerator ();
		}		
		if (supportTidyTileMapper && tidyTileHelperMessageReceiver) {
			tidyTileHelperMessageReceiver.SendMessage ("FinishModifyMap");	
		}
	}

	private void Perlin () {
		Vector3 pos;
		float noiseVal;
		Vector3 minPos;
		Vector3 maxPos;
		if (centerPieces) {
			// Centering gives a range around zero, and the int cast truncates toward zero. For
			// example, a scalar of 5 gives bounds -2.5 to 2.5, so cells run from -2 to 2.
			minPos = -numberOfPiecesScalar/2f;
			maxPos = numberOfPiecesScalar/2f;
		} else {
			minPos = Vector3.zero;
			maxPos  = numberOfPiecesScalar;
		}
		for (int x = (int)minPos.x; x < maxPos.x; x++) {
			for (int y = (int)minPos.y; y < maxPos.y; y++) {
				for (int z = (int)minPos.z; z < maxPos.z; z++) {
					Vector3 spacedAmount;
					spacedAmount.x = x * minimumSpacedAmount.x;
					spacedAmount.y = y * minimumSpacedAmount.y;
					spacedAmount.z = z * minimumSpacedAmount.z;

					pos = startPosition + spacedAmount;
					// Noise is sampled at the world position scaled per axis by perlinDensity and
					// shifted by perlinStartPosition, so density changes feature size without
					// moving pieces.
					noiseVal = (float)perlin.GetValue (perlinStartPosition + MathsHelper.MultiplyVector3(pos, perlinDensity));
					// The threshold is inclusive at min and exclusive at max.
					if (noiseVal >= spawnPerlinThreshold.min && noiseVal < spawnPerlinThreshold.max) {
						SpawnObject (pos);
					}
				}
			}
		}

		// Static batching of the root's children happens only on the noise path.
		if (addToStatic) {
			StaticBatchingUtility.Combine(rootGO);
		}
	}

	public bool addToStatic;
	public bool supportTidyTileMapper;
	public GameObject tidyTileHelperMessageReceiver;

	private void SpawnObject (Vector3 pos) {
		Debug.Log ("Block = " + pos);
		// In tile-map mode the cell position is sent instead of a prefab being spawned.
		// Noise-spawned pieces get only a random z rotation, with no random scale or position
		// jitter.
		if (!supportTidyTileMapper && thingsToSpawn.Length > 0) {
			rot = Quaternion.Euler (0, 0, UnityEngine.Random.Range (rotationRange.min, rotationRange.max));
			go = Instantiate (thingsToSpawn [UnityEngine.Random.Range (0, thingsToSpawn.Length)], pos, rot);
			go.transform.parent = rootGO.transform;	
		} else if (supportTidyTileMapper && tidyTileHelperMessageReceiver) {
			tidyTileHelperMessageReceiver.SendMessage ("ModifyMap", pos);		
		}
	}

	private Quaternion rot;
	private GameObject go;
	private void RandomGenerator () {
		// Lays out a grid of x by y pieces in the xy plane at startPosition's depth. Each piece
		// gets random position jitter, a random z rotation and a random scale.
		for (int c = 0; c < numberOfPiecesScalar.x; c++) { //column
			for (int r = 0; r < numberOfPiecesScalar.y; r++) { //row

				// Calculate where to spawn the prefab from
				Vector3 newTilePos = startPosition + new Vector3(
					c * minimumSpacedAmount.x + UnityEngine.Random.Range (randomPosition.min.x, randomPosition.max.x), //x
					r * minimumSpacedAmount.y + UnityEngine.Random.Range (randomPosition.min.y, randomPosition.max.y), //y
					0
				);

				// Calculate random rotation
				Quaternion rot = Quaternion.Euler(0, 0, UnityEngine.Random.Range(rotationRange.min, rotationRange.max));

				// Spawn a floor block
				GameObject go = Instantiate(
					thingsToSpawn[UnityEngine.Random.Range(0, thingsToSpawn.Length)],
					newTilePos,
					rot
				);

				// For example, minimumScale 1 and a randomScale range of 0 to 0.5 give every axis
				// a scale between 1 and 1.5.
				go.transform.localScale = minimumScale + new Vector3(
					UnityEngine.Random.Range (randomScale.min.x, randomScale.max.x),
					UnityEngine.Random.Range (randomScale.min.y, randomScale.max.y),
					UnityEngine.Random.Range (randomScale.min.z, randomScale.max.z)
				);
				go.transform.parent = rootGO.transform;
			}
		}
	}
}
