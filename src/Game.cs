/*
 * Runs one match. Start finds the scene's LevelData, spawns the player and one AI unit per child
 * of the AI spawn root, attaches a follow camera and shows the start UI. Until the match ends,
 * each frame counts the active units: the match ends when one is left or the player is inactive,
 * and a player who is still active wins. A win advances the saved level and league, and Revive
 * resumes a lost match from the revive point.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Game : MonoBehaviour
{
    public LevelData levelData;
    public Unit player;
    public List<Unit> aiUnits;
    public Unit[] allUnit;
    public PlayerCamera playerCamera;
    public bool isGameOver;
    public bool isPlayerWin;

    void Start()
    {
        levelData = FindObjectOfType<LevelData>();
        SpawnAllUnit();
        CreatePlayerCamera();
        App.app.ui.uiGameStart.gameObject.SetActive(true);
    }

    void Update()
    {
        if (!isGameOver) {
            int aliveCount = 0;
            for (int i = 0; i < allUnit.Length; i++) {
                if (allUnit[i].gameObject.activeSelf) {
                    aliveCount++;
                }
            }

            // Setting isGameOver stops these checks until Revive clears it; the UI switches to the
            // end panel on either outcome.
            if (aliveCount == 1 || !player.gameObject.activeSelf) {
                isGameOver = true;
                if (player.gameObject.activeSelf) {
                    OnGameVictory();
                }
                App.app.ui.uiGame.gameObject.SetActive(false);
                App.app.ui.uiGameEnd.gameObject.SetActive(true);
            }
        }
    }

    void OnGameVictory()
    {
        App.AddLevel();
        RankUp();
        player.Pause();
        isPlayerWin = true;
        player.myAnimator.Play(Unit.aniVictoryCrown);
    }

    public void Play()
    {
        for (int i = 0; i < allUnit.Length; i++) {
            Unit unit = allUnit[i];
            unit.Play();
        }
    }

    public void Pause()
    {
        for (int i = 0; i < allUnit.Length; i++) {
            Unit unit = allUnit[i];
            unit.Pause();
        }
    }

    public void Revive()
    {
        isGameOver = false;
        isPlayerWin = false;
        player.transform.position = levelData.playerRevivePoint.position + Vector3.up;
        player.gameObject.SetActive(true);
        Play();
    }

    public void KillAll() {
        for (int i = 0; i < allUnit.Length; i++) {
            Unit unit = allUnit[i];
            if (unit != player) {
                unit.lastHitUnit = player;
                unit.Die();
            }
        }
    }

    Unit SpawnUnit(Transform spawnPoint, bool isPlayer)
    {
        Unit unit = Instantiate<Unit>(App.app.res.unit);
        unit.isPlayer = isPlayer;
        unit.game = this;
        unit.transform.position = spawnPoint.position;
        // The random yaw is a whole number of degrees from 0 to 359; for the player it is
        // overwritten right after spawning.
        unit.transform.localEulerAngles = new Vector3(0, UnityEngine.Random.Range(0, 360), 0);
        return unit;
    }

    void SpawnAllUnit()
    {
        player = SpawnUnit(levelData.playerSpawnPoint, true);
        // The player appears at the spawn point but takes the revive point's rotation.
        player.transform.rotation = levelData.playerRevivePoint.rotation;
        aiUnits = new List<Unit>();
        for (int i = 0; i < levelData.aiSpawnPoints.childCount; i++) {
            Transform point = levelData.aiSpawnPoints.GetChild(i);
            Unit unit = SpawnUnit(point, false);
            aiUnits.Add(unit);
        }

        List<Unit> unitList = new List<Unit>();
        // The player is always element 0 of allUnit, followed by the AI units in spawn-point
        // order.
        unitList.Add(player);
        unitList.AddRange(aiUnits);
        allUnit = unitList.ToArray();
    }

    void CreatePlayerCamera()
    {
        playerCamera = Instantiate<PlayerCamera>(App.app.res.playerCam);
        playerCamera.target = player;
    }

    /// <summary>
    /// 得到所有一级子孙节点的transform。
    /// </summary>
    Transform[] GetChilds(GameObject go)
    {
        Transform t = go.transform;
        List<Transform> childTransList = new List<Transform>();
        foreach (var item in t) {
            childTransList.Add((Transform)item);
        }
        return childTransList.ToArray();
    }

    //======================================

    public int GetPlayerKill()
    {
        return player.killCount;
    }

    public int GetPlayerRank()
    {
        // Rank starts at the unit count and drops by one for each other unit the player beats. An
        // active unit is beaten if the player is active and has more kills; an inactive unit is
        // beaten if the player is active or died later. Example: with 5 units and the player alive
        // with 3 kills, two dead AI units and live ones with 1 and 4 kills give 5 - 3 = 2.
        int rank = allUnit.Length;
        for (int i = 0; i < allUnit.Length; i++) {
            Unit unit = allUnit[i];
            if (unit != player) {
                if (unit.gameObject.activeSelf) {
                    if (player.gameObject.activeSelf && player.killCount > unit.killCount) {
                        rank--;
                    }
                } else {
                    if (player.gameObject.activeSelf || player.dieTime > unit.dieTime) {
                        rank--;
                    }
                }
            }
        }
        return rank;
    }

    public int GetPlayerCurrLeague()
    {
        // GetInt returns 0 for a missing key, so a fresh install reports league 0 and the first
        // win stores 1.
        return PlayerPrefs.GetInt("currLeague");
    }

    void RankUp()
    {
        PlayerPrefs.SetInt("currLeague", GetPlayerCurrLeague() + 1);
        PlayerPrefs.Save();
    }
}
