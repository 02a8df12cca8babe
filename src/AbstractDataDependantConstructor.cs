/*
 * Base for components that must wait for GameInformation's world list. Awake starts a coroutine
 * that polls for that list and then calls the subclass's DataWasFound once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractDataDependantConstructor : MonoBehaviour {

    protected List<WorldData> worldDatas;
    public abstract void DataWasFound();
    
    void Awake ()
    {
        StartCoroutine(FindWorldDatas());
	}

    IEnumerator FindWorldDatas()
    {
        worldDatas = GameInformation.Instance.WorldDatas;
        // If the data already exists, DataWasFound runs inside Awake, because a coroutine executes
        // synchronously up to its first yield.
        while (worldDatas == null)
        {
            yield return new WaitForFixedUpdate();
            worldDatas = GameInformation.Instance.WorldDatas;
        }

        DataWasFound();
    }

}
