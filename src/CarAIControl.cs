/*
 * Drives an AI car by choosing goals for its NavAgent and copying the agent's steering into the
 * Unit each frame. A new goal is chosen when the agent reports a path error or arrival, and also
 * after a random wait in a restarted coroutine. A goal is either another unit that passes
 * HitTestOnMap or a random nav point from the level data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarAIControl : MonoBehaviour
{
    Unit unit; //我
    NavAgent navAgent;
    Unit target;

    void Start()
    {
        unit = GetComponent<Unit>();
        navAgent = GetComponent<NavAgent>();
    }

    void Update()
    {
        if (navAgent.isNavError || navAgent.isReach) {
            ChangeGoal();
        }

        if (!navAgent.isReach) {
            unit.steering = navAgent.steering;
        } else {
            unit.steering = Vector3.zero;
        }
    }

    void ChangeGoal()
    {
        target = null;
        int r = Random.Range(0, 100);
        // Each energy point adds 10, which makes chasing more likely: with energyCount 3, rolls of
        // 31 to 99 pass the > 60 test, and from 7 upward every roll passes.
        r += 10 * unit.energyCount;
        if (r > 60) {
            target = GiveRandomTargets(unit);
            if (null != target) {
                navAgent.SetTarget(target.myTransform);
            }
        }

        if (null == target) {
            Transform navPoint = GiveRandomPoint();
            navAgent.SetDestination(navPoint.position);
        }

        // Stopping by name first keeps a single timer running, so an early goal change restarts
        // the countdown.
        StopCoroutine("RandomTimeChangeGoal");
        StartCoroutine("RandomTimeChangeGoal");
    }

    IEnumerator RandomTimeChangeGoal()
    {
        // The int overload excludes the maximum, so waits are whole seconds from 1 to 9.
        float waitTime = Random.Range(1, 10);
        yield return new WaitForSeconds(waitTime);
        ChangeGoal();
    }

    public Transform GiveRandomPoint()
    {
        int r = Random.Range(0, unit.game.levelData.allNavPoints.Length);
        return unit.game.levelData.allNavPoints[r];
    }

    public Unit GiveRandomTargets(Unit excludeUnit)
    {
        List<Unit> units = SelectOnMapUnitList(unit.game.allUnit, excludeUnit);
        if (units.Count > 0) {
            int r = Random.Range(0, units.Count);
            return units[r];
        }

        return null;
    }

    List<Unit> SelectOnMapUnitList(Unit[] allUnit, Unit excludeUnit)
    {
        List<Unit> selectedUnit = new List<Unit>();
        Unit unit = null;
        for (int i = 0; i < allUnit.Length; i++) {
            unit = allUnit[i];
            if (unit.HitTestOnMap() && unit != excludeUnit) {
                selectedUnit.Add(unit);
            }
        }
        return selectedUnit;
    }
}
