/*
 * Reacts to this car hitting another Unit by playing an effect and an animation, then pushing this
 * car away from the other with an impulse scaled by the other's speed and energy. For 0.2 seconds
 * afterwards the unit's speed limit is lifted so that CarMovement's clamp allows the push, and the
 * other car is recorded as the last hitter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarCollision : MonoBehaviour
{
    Unit unit;

    void Start()
    {
        unit = GetComponent<Unit>();
    }

    void OnCollisionEnter(Collision collision)
    {
        Unit otherUnit = collision.transform.GetComponentInParent<Unit>();
        if (null != otherUnit) {
            Vector3 myForward = unit.myTransform.forward;
            Vector3 otherDir = (otherUnit.myTransform.position - unit.myTransform.position).normalized;

            float impulseMultiplier = 1;
            // A dot product below -0.6 means the other car lies more than about 127 degrees from
            // this car's facing, roughly behind it; that counts as a perfect bump and doubles the
            // impulse.
            if (Vector3.Dot(myForward, otherDir) < -0.6f) {
                GameObject fxAccInstance = Instantiate<GameObject>(App.app.res.fxAcc, transform, false);
                fxAccInstance.transform.localEulerAngles = new Vector3(180, 0, 0);
                fxAccInstance.transform.localPosition = new Vector3(0, 0.5f, -0.5f);
                Destroy(fxAccInstance, 0.2f);
                unit.myAnimator.Play(Unit.aniPerfectBump, 0, 0);
                impulseMultiplier = 2;
            } else {
                GameObject fxHitInstance = Instantiate(App.app.res.fxHit, transform.position, Quaternion.identity);
                Destroy(fxHitInstance, 0.5f);
                unit.myAnimator.Play(Unit.aniBumpCar, 0, 0);
            }

            Vector3 hitDir = unit.myTransform.position - collision.transform.position;
            hitDir.y = 0;
            hitDir = hitDir.normalized;

            // Example: the other car moves at speed 5 with energyCount 2, and on a perfect bump
            // this gives an impulse of 5 * 2 * 2 = 20 along hitDir.
            Vector3 force = hitDir * otherUnit.myRigibody.velocity.magnitude * otherUnit.energyCount * impulseMultiplier;
            unit.myRigibody.AddForce(force, ForceMode.Impulse);
            unit.lastHitUnit = otherUnit;

            StopCoroutine("ImpulseUnit");
            StartCoroutine("ImpulseUnit");
        }
    }

    IEnumerator ImpulseUnit()
    {
        unit.limitSpeed = false;
        yield return new WaitForSeconds(0.2f);
        unit.limitSpeed = true;
    }

}
