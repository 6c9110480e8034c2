/*
 * A bonus menu that shows one content panel for each game level, chosen by UpdateContent.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class IngameBonusController : MenuBonus {
    public GameObject[] contents;
    void Start() {
        base.Initialize();        
	}	

    public void UpdateContent() {
        for(int i= 0; i < contents.Length; i++)
        {
            contents[i].SetActive(false);
        }
        // Levels count from 1, so level 2 activates contents[1]; a level past the array length
        // leaves every panel hidden.
        if (APIConsts.gameLevel <= contents.Length)
        {
            contents[APIConsts.gameLevel - 1].SetActive(true);
        }
    }
}
