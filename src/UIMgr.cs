/*
 * Holds scene references to UI panels, a unit container and a unit prefab.
 */
using UnityEngine;

public class UIMgr : MonoBehaviour {
	public UIGameStart uiGameStart;
	public UIGame uiGame;
	public UIGameEnd uiGameEnd;
	public GameObject uiUnits;
	public UIUnit prefabUIUnit;
}
