using UnityEngine;

public class PlayerCamera : MonoBehaviour
{
    public Unit target;
    public Vector3 offset;

    // Use this for initialization
    void Start()
    {
        // Fixed offset: 10 up and 10 behind the followed car on world axes, without rotating with
        // it.
        offset = new Vector3(0, 10, -10);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = target.myTransform.position + offset;
    }

}
