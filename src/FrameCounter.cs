/*
 * Debug overlay that shows frames per second, refreshed every five frames, and a rolling count of
 * slow frames from the last 60 seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class FrameCounter : MonoBehaviour 
{
	public UILabel fps;
	public UILabel drops;
	
	List<float> stamps;
	
	int fpsCounter;
	float fps_now;
	float last_frame;
	float reset;

	float shownFps;
	
	void Start () {
		fpsCounter = 0;
		stamps = new List<float>();
	}

	void Update () {
		fpsCounter--;
		
		fps_now = 1.0f / (Time.timeSinceLevelLoad - last_frame);
		if(fpsCounter <= 0)
		{
			shownFps = fps_now;
			fpsCounter = 5;
		}
		fps.text = shownFps.ToString("F0") + " fps\n";
		drops.text = stamps.Count.ToString() + " drops\n ";
		
		float now = Time.timeSinceLevelLoad;
		// A frame counts as a drop when its rate falls below 30% of the target, which is 18 fps
		// with the 60 set by GameType.
		if(fps_now < Application.targetFrameRate * 0.3f){
			stamps.Add(now);
		}
		
		last_frame = Time.timeSinceLevelLoad; 
		
		for(int i = stamps.Count - 1; i >= 0; --i){
			if(stamps[i] < Time.timeSinceLevelLoad - 60.0f){
				stamps.RemoveAt(i);
			}
		}
	}
}
