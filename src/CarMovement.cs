/*
 * Moves the car each physics step: the player car's horizontal velocity is set to full speed along
 * its facing, an AI car is pushed along its steering scaled by energy, and speed is then clamped.
 */
using UnityEngine;

//车辆运动控制
public class CarMovement : MonoBehaviour
{
    Unit unit;
    Rigidbody myRigibody;
    float maxSpeed;

    void Start()
    {
        unit = GetComponent<Unit>();
        myRigibody = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        maxSpeed = unit.maxSpeed;
        if (unit.limitSpeed) {
            if (unit.isPlayer) {
                Vector3 sp = unit.myTransform.forward * maxSpeed;
                myRigibody.velocity = new Vector3(sp.x, unit.myRigibody.velocity.y, sp.z);
            } else {
                myRigibody.AddForce(unit.steering * unit.energyCount * 10);
            }
        } else if(!unit.limitSpeed) {
            // While the limit is lifted after a collision, the clamp allows three times maxSpeed,
            // for example 30 when maxSpeed is 10.
            maxSpeed = unit.maxSpeed * 3;
        }

        if (myRigibody.velocity.sqrMagnitude > Mathf.Pow(maxSpeed, 2)) {
            myRigibody.velocity = myRigibody.velocity.normalized * maxSpeed;
        }
    }
}
