/*
 * Builds an endless scrolling background from prefab blocks in a Resources folder per location: a
 * start block, randomly chosen loop blocks and an end block. Placed blocks sit in a queue in z
 * order, each new one appended after the last. CreateEnvironment chooses the location from the
 * game mode, loads its blocks, places a start and two loops, and then starts LoopingThread. That
 * loop replaces the front block once it is off camera and well behind the player.
 * LoadNextBackground switches location by appending an end block, after which the next block added
 * is the new set's start block.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ParallaxManager : MonoBehaviour {
	public Camera cam;
	public GameObject environmentCollider;
	private GameObject blockStart;
	private GameObject[] blockLoop;
	private GameObject blockEnd;
	private string backgroundPath = "Prefab/BackGround/"; 
	
	private Queue<ParallaxLayer> currentlayers;	
	private PlayerInfo playerInfo;
	private bool HasStartBackground = true;
	[HideInInspector] public bool IsInitialized;
	// Use this for initialization
	void Start () {
		currentlayers = new Queue<ParallaxLayer>();
	}
	
	public IEnumerator CreateEnvironment() {
		playerInfo = GameHelper.Instance.playerInfo;
		string location = string.Empty;
		if(APIConsts.gameMode == (int)APIConsts.GameMode.LEVEL) {
			// Level mode takes the selected single level's location; the else branch uses the
			// first level of the selected endless level.
			Level level = playerInfo.singlelevel[playerInfo.selectedSingleLevelIndex];
			location = level.location;
		}else {
			endlessLevel endlesslevel = playerInfo.endlessLevels[playerInfo.selectedEndlessLevelIndex];
			location = endlesslevel.levels[0].location;
		}
    
		yield return new WaitForSeconds(1f);
		
		// Yielding on the started coroutine makes setup wait until the blocks are loaded.
		yield return StartCoroutine(LoadNextBackgroundThread(location));
		
		AddNextLayer(LayerStyle.start);
		AddNextLayer(LayerStyle.loop);
		AddNextLayer(LayerStyle.loop);
		// The start block was just added by hand, so the flag is set to stop CreateNextBackground
		// adding another.
		HasStartBackground = true;
		yield return new WaitForSeconds(2f);
		StartCoroutine(LoopingThread());
		// GameManager.StartGame waits on this flag before its countdown.
		IsInitialized = true;
	}
		
	public void CreateBackgroundBackup() {
		
	}
	
	public void LoadNextBackground(string location)
	{
		StartCoroutine(LoadNextBackgroundThread(location));
	}
	

	IEnumerator LoadNextBackgroundThread(string location) {
		//Load new level
		yield return new WaitForSeconds(0.1f);
		Debug.Log("LoadNextBackground:" + location);
		// An end block closes the current set only when blocks already exist, so the first load
		// adds none.
		if(currentlayers.Count > 0) {
			AddNextLayer(LayerStyle.end);
		}
		blockStart		=	Resources.Load<GameObject>(backgroundPath + location + "/start");
		blockLoop		=	Resources.LoadAll<GameObject>(backgroundPath + location + "/loops");
		blockEnd		=	Resources.Load<GameObject>(backgroundPath + location + "/end"); 
		// Cleared so the next CreateNextBackground begins the new set with its start block.
		HasStartBackground = false;
		Resources.UnloadUnusedAssets();
	}
	
	void Update() {
	}
	
	IEnumerator LoopingThread() {
    while (true) {
      yield return new WaitForSeconds(0.5f);
      
      //Get First Layer
      ParallaxLayer firstLayer = currentlayers.Peek();
      // Visibility uses the camera frustum against the renderer's bounds, not whether it was
      // actually drawn.
      if (firstLayer != null && !firstLayer.GetComponent<Renderer>().IsVisibleFrom(cam) 
          && GameManager.Instance.player != null) {

        // The front block must be more than 50 units behind the player: a block at z = 100 is
        // removed once the player passes z = 150.
        if(firstLayer.transform.position.z + 50 < GameManager.Instance.player.ActiveTransform.position.z) {
					// An end block is only dropped, with no replacement, so the queue shrinks by
					// one.
					if(firstLayer.layerStyle == LayerStyle.end) {
						Destroy(firstLayer.gameObject);
						currentlayers.Dequeue();
					}else if(firstLayer.layerStyle == LayerStyle.start) {
						Destroy(firstLayer.gameObject);
						// CreateNextBackground appends a new block first and only then dequeues
						// this destroyed front block.
						CreateNextBackground();
					}else {
						Destroy(firstLayer.gameObject);
						CreateNextBackground();
					}
				}
      
      }
    }
	}
	
	public void CreateNextBackground(){
		// Within a set, loop blocks follow; after a location switch, one start block comes first.
		if(HasStartBackground) {
			AddNextLayer(LayerStyle.loop);
		}else {
			AddNextLayer(LayerStyle.start);
			HasStartBackground = true;
		}
		currentlayers.Dequeue();
	}

  void AddNextLayer(LayerStyle style) {
    GameObject block = blockStart;
    
    bool isLoop = false;
    if (style == LayerStyle.end) {
      block = blockEnd;
    } else if (style == LayerStyle.loop) {
      // Each loop block is a random pick from every prefab in the location's loops folder.
      block = blockLoop[Random.Range(0, blockLoop.Length)];
      isLoop = true;
    } else {
      block = blockStart;
    }
    if(currentlayers == null) {
			currentlayers = new Queue<ParallaxLayer>();
		}
    Vector3 newPos = Vector3.zero;
    // The new block goes at the last block's position plus its Zlenght: a last block at z = 200
    // with Zlenght 100 places the next at z = 300; an empty queue places it at the origin.
    if (currentlayers.Count > 0) {
      ParallaxLayer[] array = currentlayers.ToArray();
      ParallaxLayer parallaxLayer = array[currentlayers.Count - 1];
      newPos = parallaxLayer.transform.position;
      newPos.z += parallaxLayer.Zlenght;
    }
    GameObject go = null;
    if (isLoop) {
      
      go = (GameObject)Instantiate(block, newPos, Quaternion.identity);
    } else {
      go = (GameObject)Instantiate(block, newPos, Quaternion.identity);
    }
    // Reparenting keeps the world position just given to the instance.
    go.transform.parent = transform;
		currentlayers.Enqueue(go.GetComponent<ParallaxLayer>());
  }
  
}
