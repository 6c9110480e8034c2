/*
 * Exposes the endless levels and the current one as public fields; Start and Update do nothing.
 */
using UnityEngine;

public class EndlessModeManager : MonoBehaviour
{
    public endlessLevel[] endlessLevels;
    public endlessLevel currentLevel;

    void Start()
    {

    }

    void Update()
    {
    }
}
