/*
 * Debug helper that restarts Animator states on key presses: A plays the perfect-bump clip, B the
 * car-bump clip and C the victory-crown clip.
 */
using UnityEngine;

public class AniTest : MonoBehaviour
{
    public Animator ani;

    void Start()
    {

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A)) {
            // Layer 0 at normalized time 0 restarts the state from its first frame, even when it
            // is already playing.
            ani.Play(Unit.aniPerfectBump, 0, 0);
        }

        if (Input.GetKeyDown(KeyCode.B)) {
            ani.Play(Unit.aniBumpCar, 0, 0);
        }

        if (Input.GetKeyDown(KeyCode.A)) {
            ani.Play(Unit.aniPerfectBump, 0, 0);
        }

        if (Input.GetKeyDown(KeyCode.C)) {
            ani.Play(Unit.aniVictoryCrown, 0, 0);
        }

    }
}
