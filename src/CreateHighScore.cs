/*
 * Creates a GameObject holding a HighScoresManager on Awake whenever HighScoresManager.instance is
 * still null.
 */
using UnityEngine;
using System.Xml.Serialization;

public class CreateHighScore : MonoBehaviour {
		
	// Use this for initialization
	void Awake () {
        if (HighScoresManager.instance == null)
        {
            var lm = new GameObject("HighScoreManager");
            lm.AddComponent<HighScoresManager>();
        }
	}

}
