/*
 * Trigger that calls Die on any Unit whose collider enters it and spawns a splash effect at that
 * unit, destroyed after 2 seconds; LevelData attaches it to the water object.
 */
using UnityEngine;

//瞬杀其他动物
public class KillUnit : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        Unit unit = other.GetComponentInParent<Unit>();
        if (null != unit) {
            unit.Die();
            PlayFxSplash(unit);
        }
    }

    void PlayFxSplash(Unit unit)
    {
        GameObject go = Instantiate(App.app.res.fxSplash, unit.myTransform.position, Quaternion.Euler(new Vector3(90, 0, 0)));
        Destroy(go, 2);
    }

}
