// Stand-in for the quest kit's data: the quest slots and progress on the player (QuestStatC) and
// the quest database (QuestDataC).
using UnityEngine;

public class QuestStatC : MonoBehaviour
{
    public int[] questSlot;
    public int[] questProgress;
    public GameObject questDataBase;
}

public class QuestDataC : MonoBehaviour
{
    public enum QuestType { FindPrey, FindAndBring }

    [System.Serializable]
    public class QuestData
    {
        public QuestType QuestType;
    }

    public QuestData[] questData;
}
