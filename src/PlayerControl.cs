/*
 * Turns the player's car toward the ETCInput Horizontal/Vertical direction while CarMovement
 * drives it forward; at zero input the last facing is kept.
 */
using UnityEngine;

//玩家摇杆控制
public class PlayerControl : MonoBehaviour
{
    Unit unit;
    Rigidbody myRigibody;

    void Start()
    {
        unit = GetComponent<Unit>();
        myRigibody = GetComponent<Rigidbody>();
    }

    void Update()
    {
        Vector3 v = new Vector3(ETCInput.GetAxis("Horizontal"), 0, ETCInput.GetAxis("Vertical"));
        if (v.sqrMagnitude > 0) {
            unit.transform.rotation = Quaternion.LookRotation(v);
        }
    }


}
