/*
 * Runs the main menu. It signs in automatically once per process and re-stacks the background
 * quads. It also shows the equipped player skin. On the first load it hides the UI, then reveals
 * and animates it. Each physics step, FixedUpdate mirrors the sign-in state onto the text and
 * buttons. The settings toggles flip values in PlayerPrefs. UpdateText then applies those values
 * to the labels, smoke, shadows and quality level.
 */
using UnityEngine;
using System.Collections;
using EaseTools;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour {

	public Text loggedAsText;
	public Text smokeButton;
	public Text shadowsButton;
	public Text musicButton;
	public Button signinButton;
	public Button achievementButton;
	public Button leaderboardButton;
	public Button adTestUIButton;

	public GameObject playerSkin;

	public EaseUI[] animateObjects;
	public GameObject[] uiObjects;

	// We should only automatic authenticate on first scene load.
	private static bool sAutoAuthenticate = true;

	// We want to do the animations on the first scene load.
	private static bool firstAnimate = true;

	void Start () {
		// Pausing sets timeScale to 0; without restoring it, the WaitForSeconds in LoadUI would
		// never finish.
		Time.timeScale = 1;
		if (sAutoAuthenticate) {
			SocialManager.instance.Authenticate();
			sAutoAuthenticate = false;
		}

		// The lower quad goes to 17 and the higher to 85, keeping their stacking order. For
		// example, if quad1 is at 153 and quad2 at 85, quad1 moves to 85 and quad2 to 17.
		bool firstPosition = BackgroundManager.instance.quad1.transform.position.y < BackgroundManager.instance.quad2.transform.position.y;

		BackgroundManager.instance.quad1.transform.position = firstPosition ? new Vector3 (0, 17, -1) : new Vector3 (0, 85, -1);
		BackgroundManager.instance.quad2.transform.position = firstPosition ? new Vector3 (0, 85, -1) : new Vector3 (0, 17, -1);

		// Set Player sprite.
		this.playerSkin.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Sprites/Player/" + Utilities.GetCurrentEquipped ());

		// Only the first load hides the UI, scales in element 0 now and lets LoadUI reveal the
		// rest; later loads just refresh the labels.
		if (firstAnimate) {
			foreach (GameObject gObj in this.uiObjects) {
				gObj.SetActive(false);
			}

			animateObjects[0].ScaleIn();
			// The coroutine is started by name, so this string must match the method name LoadUI.
			StartCoroutine("LoadUI");
		} else {
			this.UpdateText();
		}
	}

	private IEnumerator LoadUI () {
		yield return new WaitForSeconds(1.5f);

		foreach (GameObject gObj in this.uiObjects) {
			gObj.SetActive(true);
		}

		// The flag is cleared only after the wait, so leaving the scene within 1.5 seconds means
		// the next load animates again.
		firstAnimate = false;

		// Starts at 1 because element 0 was already scaled in by Start.
		for (int i=1; i<animateObjects.Length; i++) {
			animateObjects[i].ScaleIn();
		}

		UpdateText();
	}
	
	void FixedUpdate () {
        bool authenticating = SocialManager.instance.authenticating;
        bool authenticated = SocialManager.instance.authenticated;
		
		// An in-progress sign-in takes precedence over the signed-in state, and the sign-in button
		// stays disabled until it ends.
		if (authenticating) {
			loggedAsText.text = "Authenticating...";
			signinButton.interactable = false;
		} else if (authenticated) {
			loggedAsText.text = "Welcome " + Social.localUser.userName;
			signinButton.interactable = true;
			signinButton.GetComponentInChildren<Text>().text = "Signout";
		} else {
			loggedAsText.text = string.Empty;
			signinButton.interactable = true;
			signinButton.GetComponentInChildren<Text> ().text = "Signin";
		}

		// These stay enabled when signed out, because clicking them then starts authentication
		// instead.
		achievementButton.interactable = !authenticating;
		leaderboardButton.interactable = !authenticating;
	}

    public void OnAchievements()
    {
        if (SocialManager.instance.authenticated)
        {
			SocialManager.instance.ShowAchievements();
        }
        else
        {
			SocialManager.instance.Authenticate();
        }
    }
    public void OnLeaderborads()
    {
        if (SocialManager.instance.authenticated)
        {
			SocialManager.instance.ShowLeaderboard();
        }
        else
        {
			SocialManager.instance.Authenticate();
        }
    }

	public void OnStar() {
		Application.OpenURL("market://details?id=com.melvetra.jumper");
	}

    public void OnSignIn()
    {
        // Clicks during authentication are ignored; otherwise the button toggles between signing
        // out and signing in.
        if (SocialManager.instance.authenticating)
        {
            return;
        }
        if (SocialManager.instance.authenticated)
        {
			SocialManager.instance.SignOut();
        }
        else
        {
			SocialManager.instance.Authenticate();
        }
    }

	public void OnAdTestUI() {
		Heyzap.HeyzapAds.ShowMediationTestSuite ();
	}

	/// <summary>
	/// Each toggle passes the default its key is read with elsewhere.
	/// </summary>
	public void OnShadows () {
		SetPlayerPrefs(GameConfig.ConfigStrings.ShadowsEnabled, 0);
	}

	public void OnSmoke () {
		SetPlayerPrefs (GameConfig.ConfigStrings.SmokeEnabled, 1);
	}

	public void OnMusic () {
		SetPlayerPrefs (GameConfig.ConfigStrings.MusicEnabled, 1);
	}

	private void SetPlayerPrefs (string configName, int defaultValue) {
		// A missing key counts as the caller's default: shadows off, smoke and music on.
		if (PlayerPrefs.GetInt(configName, defaultValue) == 1) {
			// Only a stored 1 turns off; any other value becomes 1.
			PlayerPrefs.SetInt(configName, 0);
		} else {
			PlayerPrefs.SetInt(configName, 1);
		}

		UpdateText();
	}

	public void UpdateText() {
		// With smoke on, a Smoke prefab is added under the skin unless one is already there. Both
		// branches find those objects only by the "Smoke" tag.
		if (PlayerPrefs.GetInt(GameConfig.ConfigStrings.SmokeEnabled, 1) == 1) {
			smokeButton.text = "SMOKE\nON";
			// The tag count stops a second smoke prefab being added when UpdateText runs again.
			if (GameObject.FindGameObjectsWithTag ("Smoke").Length == 0) {
				GameObject smoke = Resources.Load<GameObject> ("Prefabs/Smoke");
				GameObject smokeObject = Instantiate(smoke);

				// Parenting at local zero makes the smoke follow the skin.
				smokeObject.transform.parent = playerSkin.GetComponent<Transform>();
				smokeObject.transform.localPosition = Vector3.zero;
				smokeObject.transform.localRotation = Quaternion.identity;
			}
		} else {
			smokeButton.text = "SMOKE\nOFF";
			GameObject[] smokes = GameObject.FindGameObjectsWithTag ("Smoke");

			foreach (GameObject smoke in smokes) {
				Destroy (smoke);
			}
		}

		// Quality levels 2 and 0 match what GameManager.LoadSettings chooses for the same setting.
		// Only the first Light found is changed.
		if (PlayerPrefs.GetInt(GameConfig.ConfigStrings.ShadowsEnabled, 0) == 1) {
			shadowsButton.text = "SHADOWS\nON";
			QualitySettings.SetQualityLevel (2);
			// Get the light in the scene.
			Light light = FindObjectOfType<Light>();
			
			// Enable shadows.
			light.shadows = LightShadows.Soft;
		} else {
			shadowsButton.text = "SHADOWS\nOFF";
			QualitySettings.SetQualityLevel (0);
			// Get the light in the scene.
			Light light = FindObjectOfType<Light>();
			
			// Disable shadows.
			light.shadows = LightShadows.None;
		}

		// This only updates the label; GameManager reads the stored value in LoadSettings.
		if (PlayerPrefs.GetInt(GameConfig.ConfigStrings.MusicEnabled, 1) == 1) {
			musicButton.text = "MUSIC\nON";
		} else {
			musicButton.text = "MUSIC\nOFF";
		}
	}
}
