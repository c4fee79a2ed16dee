using UnityEngine;

[ExecuteInEditMode]
public class tilerquad : MonoBehaviour
{

	public float rescale = 1;
	private Vector3 currentScale;

	// Use this for initialization
	void Start ()
	{
		// No UVs are set yet, so the first reCalcCubeTexture sets them.
		currentScale = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnValidate ()
	{

	}


	void OnInspectorGUI ()
	{

	}

	void OnEnable ()
	{
	}

	/// <summary>
	/// Sets UVs to world scale times rescale so the texture repeats instead of stretching, e.g.
	/// scale (4,2) with rescale 1 gives four by two tiles. Runs on the first call, then only if the
	/// scale changed since the last call.
	/// </summary>
	public void reCalcCubeTexture ()
	{
		if (currentScale != transform.lossyScale) {
			currentScale = transform.lossyScale;
			float uvScaleX = currentScale.x * rescale;
			float uvScaleY = currentScale.y * rescale;
			Mesh mesh = GetComponent<MeshFilter> ().mesh;
			Vector2[] uvs = mesh.uv;

			// Needs at least four vertices.
			uvs [0] = new Vector2 (0.0f, 0.0f);
			uvs [1] = new Vector2 (uvScaleX, uvScaleY);
			uvs [2] = new Vector2 (uvScaleX, 0.0f);
			uvs [3] = new Vector2 (0.0f, uvScaleY);

			mesh.uv = uvs;

			mesh.name = "Quad Instance";

			// UVs above 1 tile only with Repeat; this changes the shared texture for every user.
			if (GetComponent<Renderer> ().sharedMaterial.mainTexture.wrapMode != TextureWrapMode.Repeat)
				GetComponent<Renderer> ().sharedMaterial.mainTexture.wrapMode = TextureWrapMode.Repeat;
			
		}
	}
	
}
