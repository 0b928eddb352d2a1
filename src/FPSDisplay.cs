using UnityEngine;

// Shows the smoothed frame time and frames per second in the top-left corner.

public class FPSDisplay: MonoBehaviour
{
	float deltaTime = 0.0f;
	float msec;
	float fps;
	string text;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Moving average with weight 0.1. From 0.033 s, a 0.05 s frame moves it to about 0.0347 s.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
		msec = deltaTime * 1000.0f;
		fps = 1.0f / deltaTime;
		text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
	}

	void OnGUI()
	{
		GUI.Label(new Rect(10, 10, 100, 20), text);
	}		
}
