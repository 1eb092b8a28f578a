/*
 * Prefab references that other scripts instantiate through App.app.res: effects, the unit and the
 * player camera.
 */
using UnityEngine;

public class ResMgr : MonoBehaviour
{
    public GameObject fxSplash; //击杀特效1
    public GameObject fxHit; //碰撞特效
    public GameObject fxAcc;
    public Unit unit; //单位预设
    public UIUnit uiUnit; //名字预设
    public PlayerCamera playerCam;
}
