/*
 * Smooths each frame's duration into a running average (new = old + 0.1 × (frame − old)) and
 * writes it as milliseconds and frames per second to IngameMenuManager's debug text every frame.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour {
    private float deltaTime = 0.0f;
	
	void Update()
    {
        // At a steady 0.02 s per frame the average settles near 0.02, which is shown as "20.0 ms
        // (50 fps)".
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        IngameMenuManager.Instance.debugText.text = text;
	}
}
