/*
 * Holds three per-quest spawn settings that can be edited in the Inspector.
 */
using UnityEngine;

public class PlayerQuestDataC : MonoBehaviour {

    public QuestSetting[] MyQuest = new QuestSetting[3];
}
[System.Serializable]
public class QuestSetting
{
    public int StopSpawing;
    public int SpawnTime;
}
