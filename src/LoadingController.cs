/*
 * Shows or hides the loading animation by switching this object's active state.
 */
using UnityEngine;

public class LoadingController : MonoBehaviour 
{
    public void ShowLoadingAnim(bool show)
    {
        this.gameObject.SetActive(show);
    }
}
