using UnityEngine;

/// <summary>
/// Debug hooks: T reads cell (1,1), A reads the MagicFindWeapons row and value from the reader on
/// this object.
/// </summary>
public class TestCSV : MonoBehaviour 
{
	public string testString = string.Empty;
	public string[] testArray;
	public float testfloat;

	void Update () {
		if (Input.GetKeyDown (KeyCode.T)) {
			testString = this.gameObject.GetComponent<CSVStreamReader> ().GetValue (1, 1);
		}
		if (Input.GetKeyDown (KeyCode.A)) {
			testfloat = this.gameObject.GetComponent<CSVStreamReader> ().GetFloatParamFor ("MagicFindWeapons",1);
			testArray = this.gameObject.GetComponent<CSVStreamReader> ().GetRow ("MagicFindWeapons");
		}
	}

}
