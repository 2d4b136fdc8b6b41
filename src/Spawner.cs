/*
 * Drives level pacing from a list of WaveConfig assets inside one coroutine started at Start. The
 * first config plays once, then a Brand pickup is spawned and a pause follows. The remaining
 * configs then play in order, repeating while isLooping is set. Within a config, hospitals are
 * created one at a time as children of this object at their lane, with a fixed delay between them.
 * Chosen hospital indices also spawn a batch of viruses through VirusSpawner.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Spawner : MonoBehaviour
{
    [SerializeField] private List<WaveConfig> waveConfigList;
    [SerializeField] private float timeBetweenWave;
    [SerializeField] private bool isLooping;

    private WaveConfig currentWave;

    private VirusSpawner virusSpawner;

    private void Awake()
    {
        virusSpawner = FindObjectOfType<VirusSpawner>();        
    }

    private void Start()
    {
        StartCoroutine(SpawnEnemyWave());
    }

    private IEnumerator SpawnEnemyWave()
    {
        // Take(1) plays only the first config here; Skip(1) in the loop below covers the rest.
        foreach (WaveConfig waveConfig in waveConfigList.Take(1))
        {
            currentWave = waveConfig;
            
            // Counts down from the trigger list's length; WaveConfig reads element Count - index,
            // so the list is consumed front to back and its entries must rise with hospital order.
            int triggerVirusIndex = currentWave.GetHospitalNumberTriggerVirusLength();

            for (int hospitalCount = 0; hospitalCount < currentWave.GetHospitalCount(); hospitalCount++)
            {
                Instantiate(currentWave.GetHospitalPrefabs(hospitalCount),
                        currentWave.GetLayerPoint(hospitalCount).position,
                            Quaternion.identity, transform);
                
                // Worked case: triggers {2, 5} start the index at 2, which reads element 0 (value
                // 2) and fires at hospital 2; the index then becomes 1, reading 5 and firing at
                // hospital 5; at 0 no more checks happen.
                if (triggerVirusIndex > 0 && currentWave.GetHospitalNumberTriggerVirus(triggerVirusIndex) == hospitalCount)
                {
                    virusSpawner.spawnVirus(currentWave.GetVirusRandomNumber(triggerVirusIndex));
                    triggerVirusIndex--;
                }
                // Scaled-time wait, so spawning halts while Time.timeScale is 0.
                yield return new WaitForSeconds(currentWave.GetNextSpawnTime(hospitalCount));

            }
        }

        virusSpawner.GenerateBrand();

        yield return new WaitForSeconds(timeBetweenWave);

        int loopCount = 1;

        do
        {
            foreach (WaveConfig waveConfig in waveConfigList.Skip(1))
            {
                currentWave = waveConfig;

                int triggerVirusIndex = currentWave.GetHospitalNumberTriggerVirusLength();

                for (int hospitalCount = 0; hospitalCount < currentWave.GetHospitalCount(); hospitalCount++)
                {
                    Instantiate(currentWave.GetHospitalPrefabs(hospitalCount),
                            currentWave.GetLayerPoint(hospitalCount).position,
                                Quaternion.identity, transform);

                    if (triggerVirusIndex > 0 && currentWave.GetHospitalNumberTriggerVirus(triggerVirusIndex) == hospitalCount)
                    {
                        virusSpawner.spawnVirus(currentWave.GetVirusRandomNumber(triggerVirusIndex));

                        // Here the index is not taken below 1, so the last trigger entry stays the
                        // one compared for the rest of this config.
                        if (triggerVirusIndex !=1)
                        {
                            triggerVirusIndex--;
                        }
                    }

                    // loopCount is 1 for list index 1, so this places a Brand at hospital index 7
                    // of list index 4; that config needs at least eight hospitals for it to
                    // happen.
                    if (loopCount ==4 && hospitalCount ==7)
                    {
                        virusSpawner.GenerateBrand();
                    }
                    yield return new WaitForSeconds(currentWave.GetNextSpawnTime(hospitalCount));
                }
                loopCount++;
            }
            yield return new WaitForSeconds(timeBetweenWave);
            // Reset so that every pass numbers its configs from 1 again.
            loopCount = 1;
        }
        while (isLooping);
    }
}
