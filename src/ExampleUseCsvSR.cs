/*
 * Finds the CSVStreamReader on SceneObject and waits for its OnLoaded event. If parsing succeeded,
 * it reads the value beside the MagicFindWeapons key.
 */
using UnityEngine;

public class ExampleUseCsvSR : MonoBehaviour {

	GameObject _data;
	CSVStreamReader csvStreamReader;
	private float magicFindWeapon;
	
	void Awake () {
		_data = GameObject.Find ("SceneObject");
		csvStreamReader = _data.GetComponent<CSVStreamReader> ();
		csvStreamReader.OnLoaded += new CSVStreamReader.FileLoaded(csvStreamReader_OnLoaded);
	}

	void csvStreamReader_OnLoaded() {
		if(csvStreamReader.csvReaded){
			magicFindWeapon = csvStreamReader.GetFloatParamFor("MagicFindWeapons",1);
		}
	}
}
