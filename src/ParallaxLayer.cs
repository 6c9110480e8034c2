/*
 * Marks a background block with its style and z length.
 */
using UnityEngine;

public class ParallaxLayer : MonoBehaviour {

	public LayerStyle layerStyle = LayerStyle.loop;
	/// <summary>
	/// AddNextLayer places the next block this far along z from this block.
	/// </summary>
	public float Zlenght = 100;
	
	void OnTriggerEnter() {
	}
}
