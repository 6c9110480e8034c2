/*
 * In-game map menu that adds nothing to MenuMap; its Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class IngameMenuMap : MenuMap {
    void Start() {
    }

    void Update() {

    }

}
