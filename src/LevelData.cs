/*
 * Holds a level's navigation and spawn markers. Awake deactivates the marker roots, and Start
 * caches the nav-point children and makes the water object kill units that enter it.
 */
using System.Collections.Generic;
using UnityEngine;

//地图数据
public class LevelData : MonoBehaviour
{
    public Transform navMap;
    public Transform navPoints;
    public Transform playerSpawnPoint;
    public Transform playerRevivePoint;
    public Transform aiSpawnPoints;
    public GameObject goWater;

    public Transform[] allNavPoints;

    void Awake()
    {
        navPoints.gameObject.SetActive(false);
        playerRevivePoint.gameObject.SetActive(false);
        playerSpawnPoint.gameObject.SetActive(false);
        aiSpawnPoints.gameObject.SetActive(false);
    }

    // Use this for initialization
    public void Start()
    {
        // Only direct children are collected, and enumeration includes inactive children, so
        // deactivating the root in Awake leaves this list filled.
        allNavPoints = GetChilds(navPoints);
        goWater.AddComponent<KillUnit>();
    }

    Transform[] GetChilds(Transform t)
    {
        List<Transform> childTransList = new List<Transform>();
        foreach (var item in t) {
            childTransList.Add((Transform)item);
        }
        return childTransList.ToArray();
    }

}
