// Stand-in for the minimap kit's marker, bl_MiniMapItem: a marker that leaves the map when removed.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    public void DestroyItem(bool inmediate)
    {
        Destroy(gameObject);
    }
}
