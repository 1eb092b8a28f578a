/*
 * Plans NavMesh paths and turns them into a steering direction and a rotation. SetDestination
 * plans once to a fixed point, while SetTarget plans again toward a moving transform every 0.1
 * seconds. Update walks the path corners, moves on when it is within 1 unit of the current corner,
 * and sets isReach after the last one. A planning failure sets isNavError and stops the agent, and
 * the AI controller polls both flags to choose a new goal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;


public class NavAgent : MonoBehaviour
{
    public bool isNavError;
    public Transform target;
    public Vector3 targetPoint;


    NavMeshPath navPath;
    int pathIndex;
    public float rotateSpeed = 10;
    public bool isReach = true;
    Vector3 nextPosition;
    public Vector3 steering;
    void Awake()
    {
        navPath = new NavMeshPath();
        steering = transform.forward;
        isReach = true;
    }

    public void SetDestination(Vector3 point)
    {
        isReach = false;
        isNavError = false;
        pathIndex = 0;
        this.target = null;
        this.targetPoint = point;
        // Cancels any running target-follow loop, so that only the latest SetDestination or
        // SetTarget call drives planning.
        StopAllCoroutines();
        _SetDestination(point);
    }

    public void _SetDestination(Vector3 point)
    {
        NavMeshHit hit;
        NavMeshHit hit2;
        // Both ends snap to the NavMesh within 0.6 units over all areas (mask -1); if either end
        // is farther off, the failure shows only in debug lines.
        if (NavMesh.SamplePosition(transform.position, out hit, 0.6f, -1) &&
            NavMesh.SamplePosition(point, out hit2, 0.6f, -1)) {
            if (NavMesh.CalculatePath(hit.position, hit2.position, -1, navPath)) {
                pathIndex = 1; //第0个是自己的位置
                nextPosition = navPath.corners[pathIndex];
            } else {
                isNavError = true;
                Debug.LogError("path find error =" + transform.position + "," + point);
                Stop();
            }
        } else {
            isNavError = true;
            Debug.DrawLine(transform.position, point, Color.black, 3);
            Vector3 dir = point - transform.position;
            Debug.DrawLine(transform.position, transform.position + dir.normalized, Color.white, 3);
            Stop();
        }
    }

    public void Stop()
    {
        isReach = true;
        StopAllCoroutines();
    }

    public void SetTarget(Transform target)
    {
        isReach = false;
        isNavError = false;
        pathIndex = 0;
        this.target = target;
        StopAllCoroutines();
        StartCoroutine(UpdateTarget());
    }

    IEnumerator UpdateTarget()
    {
        while (true) {
            // Each pass sets pathIndex back to 1, so following restarts from the first corner of
            // the new path every 0.1 seconds.
            _SetDestination(target.position);
            yield return new WaitForSeconds(0.1f);
        }
    }
    
    void Update()
    {
        if (!isReach && !isNavError) {
            NavMeshPath path = navPath;
            Color[] cs = new Color[] { Color.red, Color.yellow, Color.blue, Color.green };
            for (int i = 0; i < path.corners.Length - 1; i++) {
                int colIndex = Mathf.Min(i, cs.Length - 1);
                Color color = cs[colIndex];
                Debug.DrawLine(path.corners[i], path.corners[i + 1], color);
            }

            if (null != target) {
                Debug.DrawLine(transform.position, target.position, Color.white);
            }

            Vector3 dir = (nextPosition - transform.position);
            float d = dir.magnitude;
            if (d < 1f) {
                pathIndex++;
                // Once the last corner is within 1 unit, pathIndex runs past the end and the agent
                // reports arrival, while steering still takes this frame's direction.
                if (pathIndex >= path.corners.Length) {
                    isReach = true;
                } else {
                    nextPosition = path.corners[pathIndex];
                }
            }

            steering = dir.normalized;
            Quaternion wantRotate = Quaternion.LookRotation(new Vector3(dir.x, 0, dir.z));
            // Each frame turns a fraction of the remaining angle, for example 10 * 0.016 = 0.16 at
            // 60 fps.
            transform.rotation = Quaternion.Slerp(transform.rotation, wantRotate, rotateSpeed * Time.deltaTime);
        }
    }
}
