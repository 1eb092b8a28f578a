using UnityEngine;

/// <summary>
/// Debug harness that replays the car animations from the keyboard; each Play restarts the state
/// from its first frame.
/// </summary>
public class AniTest : MonoBehaviour
{
    public Animator ani;

    void Start()
    {

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A)) {
            ani.Play("perfectBump", 0, 0);
        }

        if (Input.GetKeyDown(KeyCode.B)) {
            ani.Play("bumpCar", 0, 0);
        }

        if (Input.GetKeyDown(KeyCode.A)) {
            ani.Play("perfectBump", 0, 0);
        }

        if (Input.GetKeyDown(KeyCode.C)) {
            ani.Play("VictoryCrown", 0, 0);
        }

    }
}
