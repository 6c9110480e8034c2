/*
 * A MonoBehaviour whose Start and Update bodies are empty.
 */
using UnityEngine;

public class LevelModeManager : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
    }
	
}
