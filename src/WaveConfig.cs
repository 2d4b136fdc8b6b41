/*
 * ScriptableObject asset describing one wave: an ordered list of hospital prefabs, a single delay
 * between spawns, and paired lists of trigger indices and virus counts. Spawner reads the pair
 * with one countdown index. Both getters map index n to element Count - n, so Count reads the
 * first element and 1 reads the last. The two lists line up only when they have equal length.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName ="Wave Config", fileName = "New Wave Config")]
public class WaveConfig : ScriptableObject
{

    [SerializeField] private List<GameObject> objectPrefab;
    [SerializeField] private float timeBetweenObjectSpawn = 1f;
    [SerializeField] private List<int> hospitalNumberTriggerVirus;
    [SerializeField] private List<int> virusRandomNumber;

    public int GetHospitalCount()
    {
        return objectPrefab.Count;
    }

    public Transform GetLayerPoint(int hospitalIndex)
    {
        // The lane comes from the prefab's own Hospital component, so every entry needs one with
        // layerToSpawn assigned.
        return objectPrefab[hospitalIndex].GetComponent<Hospital>().GetLayerToSpawn();
    }

    public float GetNextSpawnTime(int index)
    {
        // The index is ignored, so every spawn waits timeBetweenObjectSpawn.
        return timeBetweenObjectSpawn;
    }

    public int GetVirusRandomNumber(int index)
    {
        return virusRandomNumber[virusRandomNumber.Count - index];
    }

    public int GetHospitalNumberTriggerVirusLength()
    {
        return hospitalNumberTriggerVirus.Count;
    }

    public int GetHospitalNumberTriggerVirus(int index)
    {
        return hospitalNumberTriggerVirus[hospitalNumberTriggerVirus.Count - index];
    }



    public GameObject GetHospitalPrefabs(int index)
    {
        return objectPrefab[index];
    }

}
