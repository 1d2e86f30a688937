/*
 * Keeps one background object alive across scene loads and colors two quads with two-pixel
 * vertical gradients. As the camera climbs, it moves each quad above the other. A regenerated
 * gradient takes the previous top color as its bottom and a new random color as its top. This
 * makes the seams between stacked quads match. FixedUpdate moves a quad up by backgroundHeight
 * once its top edge falls below the camera. It then replaces that quad's texture. Setting reset
 * instead puts both quads back at their starting heights.
 */
using UnityEngine;

public class BackgroundManager : MonoBehaviour {

	public GameObject quad1;
	public GameObject quad2;

	public bool reset;

	private MeshRenderer meshRenderer1;
	private MeshRenderer meshRenderer2;

	private Color firstColor;
	private Color secondColor;

	/// <summary>
	/// Quads start 68 apart (17 and 85), which is half this value, so moving a quad up by this
	/// amount places it 68 above the other.
	/// </summary>
	private float backgroundHeight = 136;

	// Singleton instance.
	public static BackgroundManager instance = null;

	/// <summary>
	/// The first instance survives scene loads, and any later copy destroys itself, so the quads
	/// and their colors carry over between scenes.
	/// </summary>
	void Awake() {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
		} else if (instance != this) {
			Destroy(gameObject);
		}
	}

	// Use this for initialization
	void Start () {
		meshRenderer1 = quad1.GetComponent<MeshRenderer>();
		meshRenderer2 = quad2.GetComponent<MeshRenderer> ();

		// Channels are written as 0–255 values and divided by 255 because Color expects 0–1
		// floats.
		firstColor = new Color (154.0f / 255.0f, 165.0f / 255.0f, 79.0f / 255.0f, 1);
		secondColor = new Color (247.0f / 255.0f, 134.0f / 255.0f, 72.0f / 255.0f, 1);

		SetTextures ();
	}

	/// <summary>
	/// Both colors are randomized, but SetTextures builds quad2 with swap, so quad2's bottom
	/// becomes quad1's top.
	/// </summary>
	public void SetColors() {
		firstColor = Utilities.GetRandomColor();
		secondColor = Utilities.GetRandomColor(); 
		SetTextures ();
	}

	void SetTextures() {
		meshRenderer1.material.mainTexture = GenerateTexture (false);
		meshRenderer2.material.mainTexture = GenerateTexture (true);
	}

    Texture2D GenerateTexture(bool swap)
    {
        // Only one column of two pixels is used; bilinear filtering stretches it into a smooth
        // gradient over the quad, and clamping stops the top pixel from blending into the bottom
        // edge.
        Texture2D backgroundTexture = new Texture2D(1, 2, TextureFormat.RGBA32, false);

		// Swapping mutates the shared fields, so each swapped call chains on from the last texture
		// generated.
		if (swap) {
			firstColor = secondColor;
			secondColor = Utilities.GetRandomColor();
		}

        backgroundTexture.SetPixel(0, 0, firstColor);
        backgroundTexture.SetPixel(0, 1, secondColor);

        backgroundTexture.filterMode = FilterMode.Bilinear;
        backgroundTexture.wrapMode = TextureWrapMode.Clamp;

        // Apply the changes.
        backgroundTexture.Apply();

        return backgroundTexture;
    }
	
	void FixedUpdate () {
		if (reset) {
			ResetBackgroundPosition();
			reset = false;
		} else if ((quad1.transform.position.y + backgroundHeight/2) < Camera.main.transform.position.y) {
			quad1.transform.position = new Vector3 (0, quad1.transform.position.y + backgroundHeight, quad1.transform.position.z);
			// Each GenerateTexture call creates a new Texture2D, so the old one is destroyed
			// before being replaced.
			Destroy (quad1.GetComponent<MeshRenderer> ().material.mainTexture);
			quad1.GetComponent<MeshRenderer> ().material.mainTexture = GenerateTexture (true);
		} else if ((quad2.transform.position.y + backgroundHeight/2) < Camera.main.transform.position.y) {
			quad2.transform.position = new Vector3 (0, quad2.transform.position.y + backgroundHeight, quad2.transform.position.z);
			Destroy (quad2.GetComponent<MeshRenderer> ().material.mainTexture);
			quad2.GetComponent<MeshRenderer> ().material.mainTexture = GenerateTexture (true);
		}
	}

	public void ResetBackgroundPosition() {
		quad1.transform.position = new Vector3 (0, 17, -1);
		quad2.transform.position = new Vector3 (0, 85, -1);
	}

}
