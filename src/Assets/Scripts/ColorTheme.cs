/*
 * Picks a random theme name and, every frame, eases the colors of all pillars, path cubes and gems
 * found by tag toward that theme's palette entries. It also sets the button's tint colors. Objects
 * are looked up again each frame, so newly spawned cubes and gems take on the theme without any
 * registration. Each frame closes only part of the gap to the target, so a theme switch fades in
 * over many frames rather than snapping. change picks the theme once in Awake and again whenever
 * Tab is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorTheme : MonoBehaviour
{

	public PathCubesSpawner pcs;
	private GameObject[] allSwitcherPathCubes;
	private GameObject[] allSwitcherPillars;
	private GameObject[] allGems;
	public Button pButton;
	/// <summary>
	/// ColorBlock is a struct, so changes to this copy reach the button only when it is assigned
	/// back to the button's colors, as each theme branch does.
	/// </summary>
	private ColorBlock thecolors;

	/// <summary>
	/// Multiplies Time.deltaTime to form the Lerp fraction. At 2 and 60 fps, each frame closes
	/// about 3.3% of the remaining difference.
	/// </summary>
	public float colorSwitchSpeed = 2f;

	public string selectedTheme = "ThemeRed";

	/// <summary>
	/// Filled in the Inspector. Each theme uses a consecutive pair: red 0/1, orange 2/3, yellow
	/// 4/5, green 6/7, blue 8/9, dark 10/11. The even entry tints pillars and the button's normal
	/// color. The odd entry tints path cubes and the pressed and highlighted colors.
	/// </summary>
	public Color[] colorsTheme = new Color[12];

	/// <summary>
	/// Update compares selectedTheme against these same literals, so a name added here changes
	/// nothing on screen without a matching branch there.
	/// </summary>
	public string[] colorThemes = { "ThemeRed", "ThemeOrange", "ThemeYellow", "ThemeGreen", "ThemeBlue",  "ThemeDark" };

	/// <summary>
	/// Calling change here replaces the Inspector's selectedTheme with a random one before the
	/// first Update. The ColorBlock is then read once and edited in place every frame.
	/// </summary>
	void Awake ()
	{
		pcs = gameObject.GetComponent<PathCubesSpawner> ();
		change ();
		thecolors = pButton.GetComponent<Button> ().colors;
	}


	void Update ()
	{


		// Re-queried every frame so that cubes, pillars and gems spawned or destroyed since the
		// last frame are covered. FindGameObjectsWithTag returns only active objects.
		allSwitcherPathCubes = GameObject.FindGameObjectsWithTag ("ColorCubes");

		allSwitcherPillars = GameObject.FindGameObjectsWithTag ("ColorMounts");

		allGems = GameObject.FindGameObjectsWithTag ("Gems");

		// selectedTheme holds one name, so at most one branch runs per frame. A name matching no
		// branch leaves every color and the button as they were.
		if (selectedTheme == "ThemeRed") {


			// The button gets the entry's RGB with alpha forced to 1, whatever alpha the palette
			// entry holds.
			thecolors.normalColor = new Color (colorsTheme [0].r, colorsTheme [0].g, colorsTheme [0].b, 1f);

			thecolors.pressedColor = new Color (colorsTheme [1].r, colorsTheme [1].g, colorsTheme [1].b, 1f);

			thecolors.highlightedColor = new Color (colorsTheme [1].r, colorsTheme [1].g, colorsTheme [1].b, 1f);

			pButton.GetComponent<Button> ().colors = thecolors;

			// A pillar with no children is tinted itself. A pillar with children has only its
			// direct children tinted, not its own renderer or deeper descendants.
			foreach (GameObject go in allSwitcherPillars) {

				int childs = go.transform.childCount;
				if (go.transform.childCount == 0) {
					// Lerp by deltaTime*speed moves a fixed share of the remaining gap. A channel
					// going from 0 to 1 reaches about 0.033 after one 60 fps frame and about 0.87
					// after 60 frames. Lerp clamps the fraction at 1, so a frame of 0.5 s or
					// longer jumps straight to the target.
					go.GetComponent<Renderer> ().material.color = Color.Lerp (go.GetComponent<Renderer> ().material.color, colorsTheme [0], Time.deltaTime * colorSwitchSpeed);
				} else {
					for (int i = 0; i < childs; i++) {
						go.transform.GetChild (i).gameObject.GetComponent<Renderer> ().material.color = Color.Lerp (go.transform.GetChild (i).gameObject.GetComponent<Renderer> ().material.color, colorsTheme [0], Time.deltaTime * colorSwitchSpeed);
					}
				}
			}
			foreach (GameObject go in allSwitcherPathCubes) {

				// Renderer.material gives each renderer its own material instance, so every cube
				// fades on its own, starting from whatever color it has.
				go.GetComponent<Renderer> ().material.color = Color.Lerp (go.GetComponent<Renderer> ().material.color, colorsTheme [1], Time.deltaTime * colorSwitchSpeed);

			}

			// In this theme the gem colors are fixed in code rather than read from the palette:
			// the base goes toward dark green and the emission toward green.
			foreach (GameObject go in allGems) {
				go.GetComponent<Renderer> ().material.color = Color.Lerp (go.GetComponent<Renderer> ().material.color, new Color (0f, .4f, 0f, 1f), Time.deltaTime * colorSwitchSpeed);
				// The emission is blended from the base color just set, not from the previous
				// emission. Each frame it therefore sits only deltaTime*speed of the way from the
				// base toward green.
				go.GetComponent<Renderer> ().material.SetColor ("_EmissionColor", Color.Lerp (go.GetComponent<Renderer> ().material.color, Color.green, Time.deltaTime * colorSwitchSpeed));
			}
		} else if (selectedTheme == "ThemeOrange") {

			// Orange uses pair 2/3 for the pillars, cubes and button, and takes entries 11 and 10
			// for its gems.
			thecolors.normalColor = new Color (colorsTheme [2].r, colorsTheme [2].g, colorsTheme [2].b, 1f);

			thecolors.pressedColor = new Color (colorsTheme [3].r, colorsTheme [3].g, colorsTheme [3].b, 1f);

			thecolors.highlightedColor = new Color (colorsTheme [3].r, colorsTheme [3].g, colorsTheme [3].b, 1f);

			pButton.GetComponent<Button> ().colors = thecolors;

			foreach (GameObject go in allSwitcherPillars) {

				int childs = go.transform.childCount;
				if (go.transform.childCount == 0) {
					go.GetComponent<Renderer> ().material.color = Color.Lerp (go.GetComponent<Renderer> ().material.color, colorsTheme [2], Time.deltaTime * colorSwitchSpeed);
				} else {
					for (int i = 0; i < childs; i++) {
						go.transform.GetChild (i).gameObject.GetComponent<Renderer> ().material.color = Color.Lerp (go.transform.GetChild (i).gameObject.GetComponent<Renderer> ().material.color, colorsTheme [2], Time.deltaTime * colorSwitchSpeed);
					}
				}
			}
			foreach (GameObject go in allSwitcherPathCubes) {
				
				go.GetComponent<Renderer> ().material.color = Color.Lerp (go.GetComponent<Renderer> ().material.color, colorsTheme [3], Time.deltaTime * colorSwitchSpeed);

			}
			foreach (GameObject go in allGems) {


				// Orange gems take their base from entry 11 and, below, their emission from entry
				// 10.
				go.GetComponent<Renderer> ().material.color = Color.Lerp (go.GetComponent<Renderer> ().material.color, colorsTheme [11], Time.deltaTime * colorSwitchSpeed);

				go.GetComponent<Renderer> ().material.SetColor ("_EmissionColor", Color.Lerp (go.GetComponent<Renderer> ().material.color, colorsTheme [10], Time.deltaTime * colorSwitchSpeed));
			}
		}
			
		// Yellow uses pair 4/5 for the pillars, cubes and button.
		if (selectedTheme == "ThemeYellow") {
		

			thecolors.normalColor = new Color (colorsTheme [4].r, colorsTheme [4].g, colorsTheme [4].b, 1f);

			thecolors.pressedColor = new Color (colorsTheme [5].r, colorsTheme [5].g, colorsTheme [5].b, 1f);

			thecolors.highlightedColor = new Color (colorsTheme [5].r, colorsTheme [5].g, colorsTheme [5].b, 1f);

			pButton.GetComponent<Button> ().colors = thecolors;

			foreach (GameObject go in allSwitcherPillars) {

				int childs = go.transform.childCount;
				if (go.transform.childCount == 0) {
					go.GetComponent<Renderer> ().material.color = Color.Lerp (go.GetComponent<Renderer> ().material.color, colorsTheme [4], Time.deltaTime * colorSwitchSpeed);
				} else {
					for (int i = 0; i < childs; i++) {
						go.transform.GetChild (i).gameObject.GetComponent<Renderer> ().material.color = Color.Lerp (go.transform.GetChild (i).gameObject.GetComponent<Renderer> ().material.color, colorsTheme [4], Time.deltaTime * colorSwitchSpeed);
					}
				}
			}
			foreach (GameObject go in allSwitcherPathCubes) {
				
				go.GetComponent<Renderer> ().material.color = Color.Lerp (go.GetComponent<Renderer> ().material.color, colorsTheme [5], Time.deltaTime * colorSwitchSpeed);

			}
			foreach (GameObject go in allGems) {


				// Yellow gems take their base from entry 9 and their emission from entry 8.
				go.GetComponent<Renderer> ().material.color = Color.Lerp (go.GetComponent<Renderer> ().material.color, colorsTheme [9], Time.deltaTime * colorSwitchSpeed);

				go.GetComponent<Renderer> ().material.SetColor ("_EmissionColor", Color.Lerp (go.GetComponent<Renderer> ().material.color, colorsTheme [8], Time.deltaTime * colorSwitchSpeed));
			}
		}
	
		// Green uses pair 6/7 for the pillars, cubes and button.
		if (selectedTheme == "ThemeGreen") {
			

			thecolors.normalColor = new Color (colorsTheme [6].r, colorsTheme [6].g, colorsTheme [6].b, 1f);

			thecolors.pressedColor = new Color (colorsTheme [7].r, colorsTheme [7].g, colorsTheme [7].b, 1f);

			thecolors.highlightedColor = new Color (colorsTheme [7].r, colorsTheme [7].g, colorsTheme [7].b, 1f);

			pButton.GetComponent<Button> ().colors = thecolors;

			foreach (GameObject go in allSwitcherPillars) {

				int childs = go.transform.childCount;
				if (go.transform.childCount == 0) {
					go.GetComponent<Renderer> ().material.color = Color.Lerp (go.GetComponent<Renderer> ().material.color, colorsTheme [6], Time.deltaTime * colorSwitchSpeed);
				} else {
					for (int i = 0; i < childs; i++) {
						go.transform.GetChild (i).gameObject.GetComponent<Renderer> ().material.color = Color.Lerp (go.transform.GetChild (i).gameObject.GetComponent<Renderer> ().material.color, colorsTheme [6], Time.deltaTime * colorSwitchSpeed);
					}
				}
			}
			foreach (GameObject go in allSwitcherPathCubes) {
				
				go.GetComponent<Renderer> ().material.color = Color.Lerp (go.GetComponent<Renderer> ().material.color, colorsTheme [7], Time.deltaTime * colorSwitchSpeed);

			}
			foreach (GameObject go in allGems) {


				// Green gems use fixed colors: the base goes toward dark red and the emission
				// toward red.
				go.GetComponent<Renderer> ().material.color = Color.Lerp (go.GetComponent<Renderer> ().material.color, new Color (.5f, 0f, 0f, 1f), Time.deltaTime * colorSwitchSpeed);

				go.GetComponent<Renderer> ().material.SetColor ("_EmissionColor", Color.Lerp (go.GetComponent<Renderer> ().material.color, Color.red, Time.deltaTime * colorSwitchSpeed));
			}

		}
	
		// Blue uses pair 8/9 for the pillars, cubes and button.
		if (selectedTheme == "ThemeBlue") {
			
			thecolors.normalColor = new Color (colorsTheme [8].r, colorsTheme [8].g, colorsTheme [8].b, 1f);

			thecolors.pressedColor = new Color (colorsTheme [9].r, colorsTheme [9].g, colorsTheme [9].b, 1f);

			thecolors.highlightedColor = new Color (colorsTheme [9].r, colorsTheme [9].g, colorsTheme [9].b, 1f);

			pButton.GetComponent<Button> ().colors = thecolors;

			foreach (GameObject go in allSwitcherPillars) {

				int childs = go.transform.childCount;
				if (go.transform.childCount == 0) {
					go.GetComponent<Renderer> ().material.color = Color.Lerp (go.GetComponent<Renderer> ().material.color, colorsTheme [8], Time.deltaTime * colorSwitchSpeed);
				} else {
					for (int i = 0; i < childs; i++) {
						go.transform.GetChild (i).gameObject.GetComponent<Renderer> ().material.color = Color.Lerp (go.transform.GetChild (i).gameObject.GetComponent<Renderer> ().material.color, colorsTheme [8], Time.deltaTime * colorSwitchSpeed);
					}
				}
			}
			foreach (GameObject go in allSwitcherPathCubes) {
				
				go.GetComponent<Renderer> ().material.color = Color.Lerp (go.GetComponent<Renderer> ().material.color, colorsTheme [9], Time.deltaTime * colorSwitchSpeed);

			}
			foreach (GameObject go in allGems) {


				// Blue gems take their base from entry 2 and their emission from entry 3.
				go.GetComponent<Renderer> ().material.color = Color.Lerp (go.GetComponent<Renderer> ().material.color, colorsTheme [2], Time.deltaTime * colorSwitchSpeed);

				go.GetComponent<Renderer> ().material.SetColor ("_EmissionColor", Color.Lerp (go.GetComponent<Renderer> ().material.color, colorsTheme [3], Time.deltaTime * colorSwitchSpeed));
			}
		}

		// Dark uses pair 10/11 for the pillars, cubes and button.
		if (selectedTheme == "ThemeDark") {

			thecolors.normalColor = new Color (colorsTheme [10].r, colorsTheme [10].g, colorsTheme [10].b, 1f);

			thecolors.pressedColor = new Color (colorsTheme [11].r, colorsTheme [11].g, colorsTheme [11].b, 1f);

			thecolors.highlightedColor = new Color (colorsTheme [11].r, colorsTheme [11].g, colorsTheme [11].b, 1f);

			pButton.GetComponent<Button> ().colors = thecolors;

			foreach (GameObject go in allSwitcherPillars) {

				int childs = go.transform.childCount;
				if (go.transform.childCount == 0) {
					go.GetComponent<Renderer> ().material.color = Color.Lerp (go.GetComponent<Renderer> ().material.color, colorsTheme [10], Time.deltaTime * colorSwitchSpeed);
				} else {
					for (int i = 0; i < childs; i++) {
						go.transform.GetChild (i).gameObject.GetComponent<Renderer> ().material.color = Color.Lerp (go.transform.GetChild (i).gameObject.GetComponent<Renderer> ().material.color, colorsTheme [10], Time.deltaTime * colorSwitchSpeed);
					}
				}
			}
			foreach (GameObject go in allSwitcherPathCubes) {
				
				go.GetComponent<Renderer> ().material.color = Color.Lerp (go.GetComponent<Renderer> ().material.color, colorsTheme [11], Time.deltaTime * colorSwitchSpeed);

			}
			foreach (GameObject go in allGems) {


				// Dark gems take their base from entry 3 and their emission from entry 2.
				go.GetComponent<Renderer> ().material.color = Color.Lerp (go.GetComponent<Renderer> ().material.color, colorsTheme [3], Time.deltaTime * colorSwitchSpeed);

				go.GetComponent<Renderer> ().material.SetColor ("_EmissionColor", Color.Lerp (go.GetComponent<Renderer> ().material.color, colorsTheme [2], Time.deltaTime * colorSwitchSpeed));
			}
		}
			

		// Tab picks a new random theme, which can be the current one. The branches above then fade
		// toward it over the following frames.
		if (Input.GetKeyDown (KeyCode.Tab)) {
			change ();
		}
	}

	public void change ()
	{

		// Integer Range excludes the maximum, so this yields 0 to Length - 1. With six names, each
		// one, the current included, has a 1 in 6 chance.
		int randomTheme = Random.Range (0, colorThemes.Length);

		selectedTheme = colorThemes [randomTheme];
	}
}
