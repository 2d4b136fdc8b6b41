/*
 * Places viruses and Brand pickups on three lane points. spawnVirus creates the requested number
 * of viruses in one call, each on a random lane different from the one before, parented to this
 * object. GenerateBrand puts a Brand on the middle lane under normalHomeTown.
 */
using UnityEngine;

public class VirusSpawner : MonoBehaviour
{
	[SerializeField] private Transform layerPoint1;
	[SerializeField] private Transform layerPoint2;
	[SerializeField] private Transform layerPoint3;
	[SerializeField] private GameObject virus;
	[SerializeField] private GameObject virusHomeTown;
	[SerializeField] private GameObject Brand;
	[SerializeField] private GameObject normalHomeTown;
	

    public void spawnVirus(int randomAmount)
    {
		// Passing 0 matches no lane, so the first pick can be any of the three.
		var spawnPositionPoint = randomGeneratePoint(0);

		for(int amount = 0; amount < randomAmount; amount++)
        {
			virusHomeTown = Instantiate(virus, spawnPositionPoint.position, Quaternion.identity);
			virusHomeTown.transform.parent = this.gameObject.transform;
			// Maps the lane just used back to 1..3 so the next pick excludes it; e.g. after lane 2
			// the next is lane 1 or 3.
			spawnPositionPoint = randomGeneratePoint(convertTransformToNumber(spawnPositionPoint));
		}
		
    }


	private Transform randomGeneratePoint(int currentPoint)
    {
		int randomNumber;
        do
        {
			// The integer Range excludes its upper bound, giving 1, 2 or 3.
			randomNumber = Random.Range(1, 4);
		} while (randomNumber == currentPoint);

		// This default is always replaced, because randomNumber is always 1, 2 or 3.
		Transform result = layerPoint2;
		if (randomNumber ==1)
        {
			result = layerPoint1;
        }else if (randomNumber ==2)
        {
			result = layerPoint2;
        }else if (randomNumber ==3)
        {
			result = layerPoint3;
        }
		return result;
	}

	public void GenerateBrand()
    {
		// Created under this object, then reparented to normalHomeTown; SetParent keeps the world
		// position by default.
		var brandGenerate = Instantiate(Brand, layerPoint2.position, Quaternion.identity, transform);
		brandGenerate.transform.SetParent(normalHomeTown.transform);
    }

	private int convertTransformToNumber(Transform previousPosition)
    {
		int resultNumber = 0;
		if(previousPosition == layerPoint1)
        {
			resultNumber = 1;
        }else if(previousPosition == layerPoint2)
        {
			resultNumber = 2;
        }else if(previousPosition == layerPoint3)
        {
			resultNumber = 3;
        }
		// Returns 0 for any other transform, which excludes no lane on the next pick.
		return resultNumber;
    }
}
