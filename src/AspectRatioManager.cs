/*
 * Picks one of seven screen layouts from the display's aspect ratio. Start divides width by
 * height, rounds the result to two decimals, shows it on the debug label and calls SetUI. SetUI
 * matches the ratio's text against fixed strings, activates the matching container and calls its
 * SetObjects. A ratio that matches no case activates nothing.
 */
using UnityEngine;

public class AspectRatioManager : MonoBehaviour {

	float aspectRatio;

	public UILabel debug;

	public GameObject one;
	public GameObject two;
	public GameObject three;
	public GameObject four;
	public GameObject five;
	public GameObject six;
	public GameObject seven;

	//Howto calc aspect ratio
	//http://stackoverflow.com/questions/318007/how-to-calculate-aspect-ratio
	//Aspect ratio calc
	//http://en.wikipedia.org/wiki/Aspect_ratio_%28image%29

	// Use this for initialization
	void Start () {

		// Example: 1920x1080 gives 1.777…, which rounds to 1.78 and selects seven; 1024x768 gives
		// 1.33 and selects one.
		aspectRatio = (float)System.Math.Round(Screen.width / (float)Screen.height, 2);
		// This uses the current culture, so the label can show a comma where SetUI's invariant
		// text shows a dot.
		debug.text = aspectRatio.ToString();
		SetUI();

	}

	void SetUI(){
		string ratio = aspectRatio.ToString(System.Globalization.CultureInfo.InvariantCulture);
		
		// Matching uses the float's invariant string form, so 1.50 appears as "1.5".
		switch(ratio){
		case "1.33":
			one.SetActive(true);
			one.GetComponent<UIMenuContainer>().SetObjects();
			break;
		case "1.5":		
			two.SetActive(true);
			two.GetComponent<UIMenuContainer>().SetObjects();
			break;
		case "1.6":
			three.SetActive(true); 
			three.GetComponent<UIMenuContainer>().SetObjects();
			break;
		case "1.67":
			four.SetActive(true);
			four.GetComponent<UIMenuContainer>().SetObjects();
			break;
		case "1.7":
		case "1.71":
			five.SetActive(true);
			five.GetComponent<UIMenuContainer>().SetObjects();
			break;
		case "1.77":
			six.SetActive(true);
			six.GetComponent<UIMenuContainer>().SetObjects();
			break;
		case "1.8":
		case "1.78":
		case "1.86":
			seven.SetActive(true);
			seven.GetComponent<UIMenuContainer>().SetObjects();
			break;
		default:
			break;
		}
	}
}
