using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns the current level's creatures at the spawn points over time, keeping at most the
/// level's MaxEnemies of them alive.
/// </summary>
public class SpawnSystem : MonoBehaviour
{
    public static SpawnSystem ins;
    public Transform[] SpawnPoints;
    public float SpawnTime = 5f;
    GameObject[] Enemies = new GameObject[0];
    int MaxEnemies;
    List<GameObject> spawned = new List<GameObject>();

    void Awake()
    {
        ins = this;
    }

    void Start()
    {
        // Levels is indexed by PlayerLevel, which passes the last index once every level is done.
        if (QuestManager.ins.PlayerLevel < QuestManager.ins.Levels.Length)
        {
            UpdateValues();
        }
        StartCoroutine(Spawn());
    }

    /// <summary>
    /// Takes the creatures and their limit from the current level.
    /// </summary>
    public void UpdateValues()
    {
        Enemies = QuestManager.ins.Levels[QuestManager.ins.PlayerLevel].Enemies;
        MaxEnemies = QuestManager.ins.Levels[QuestManager.ins.PlayerLevel].MaxEnemies;
    }

    IEnumerator Spawn()
    {
        while (true)
        {
            yield return new WaitForSeconds(SpawnTime);
            // Killed creatures no longer count as alive.
            spawned.RemoveAll(e => e == null || e.tag == "Dead");
            if (Enemies.Length > 0 && spawned.Count < MaxEnemies)
            {
                Transform point = SpawnPoints[Random.Range(0, SpawnPoints.Length)];
                GameObject enemy = Instantiate(Enemies[Random.Range(0, Enemies.Length)], point.position, point.rotation);
                enemy.SetActive(true);
                spawned.Add(enemy);
            }
        }
    }
}
