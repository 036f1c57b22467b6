using UnityEngine;
using System.Collections;
using System.Linq;
using System.IO;
using System;
using System.Globalization;

/// <summary>
///  Class reads csv from StreamingAssets folder!
/// </summary>
public class CSVStreamReader : MonoBehaviour {

	/// <summary>
	/// Raised once the CSV has been fetched and split; not raised when the fetch fails.
	/// </summary>
	public delegate void FileLoaded();
	public event FileLoaded OnLoaded;

	private const string csvPath = "gamedata/ConfigGame.csv";
	public string externalCSVPath = string.Empty;
	public string[] allRows;
	private float param;
	public bool csvReaded = false;

	void Awake(){
		SetData();
	}


	/// <summary>
	/// Gets the platform CSV file.
	/// </summary>
	/// <returns>The platform CSV file.</returns>
	/// <param name="path">Path.</param>
	private IEnumerator GetFile(string path)
	{
		// externalCSVPath, when set, replaces the default relative path under StreamingAssets.
		WWW www = new WWW (Path.Combine (path, externalCSVPath != string.Empty ? externalCSVPath : csvPath));
		yield return www;

		if (www.error != null) {
			Debug.LogError ("Error attemtping to load '" + csvPath + "':\n" + www.error);
			yield break;
		}
		
		csvReaded = ReadRows (www.text);


		if (OnLoaded != null) {
			OnLoaded ();
		}
	}

	/// <summary>
	/// Loading is asynchronous; allRows stays null until OnLoaded fires, so readers must wait for
	/// it or check csvReaded.
	/// </summary>
	public void SetData()
	{
		StartCoroutine (GetFile(Application.streamingAssetsPath));
	}

	private bool ReadRows(string data)
	{
		try {
			// Splitting on '\n' and trimming '\r' handles both Unix and Windows line endings; a
			// trailing newline leaves an empty last row.
			allRows = data.Split('\n').Select (x => x.Trim('\r')).ToArray();
			return true;
		
		} catch (Exception e) {
			Debug.Log("Error while attemtping to read rows" + e.ToString());
		}
		return false;
	}


	/// <summary>
	/// Gets the row containing argument in first column.
	/// </summary>
	/// <returns>The row.</returns>
	/// <param name="firstField">First field.</param>
	public string[] GetRow(string firstField)
	{
		foreach (string row in allRows) {
			string[] splittedRow = row.Split(',');
			if(splittedRow[0] == firstField)
				return splittedRow;
		}
		return null;
	}

	
	/// <summary>
	/// Get the value on specific row and column.
	/// </summary>
	/// <returns>The value.</returns>
	/// <param name="row">Zero based line.</param>
	/// <param name="collumn">Zero based collumn</param>
	public string GetValue(int row, int collumn)
	{
		string value = string.Empty;
		if (row >= 0 && collumn >= 0) {
			try 
			{
				string[] splittedRow = allRows[row].Split(',');
				value = splittedRow[collumn];
				if(value != string.Empty)
					return value;
				else
					Debug.Log("Null value at line " + row + ", collumn " + collumn + ". Check CSV file!");
			} 
			catch (Exception e) 
			{
				Debug.Log("Splitting row " + row +" unsucessful! Exception " + e.ToString());
			}
		}
		return null;
	}


	/// <summary>
	/// With the default index of 1 this reads the value beside the key, e.g. "MagicFindWeapons,0.5"
	/// gives 0.5 whatever the device's culture; a missing row or value or a failed parse gives 0.
	/// </summary>
	public float GetFloatParamFor(string rowKey, int index = 1)
	{
		string[] column = GetRow (rowKey);
		if (column == null || index >= column.Length) {
			return 0.0f;
		}
		bool success = float.TryParse (column [index], NumberStyles.Float, CultureInfo.InvariantCulture, out param);
		if (success) {
			return param;
		} else {
			Debug.Log ("Failed to convert " + column [index] + " !");
		}
		return 0.0f;
	}
}
