/*
 * Holds, for each player entry (three by default), the body mesh, body and wing textures, glasses
 * and hats, each with its price array.
 */
using UnityEngine;
using UnityEngine.UI;
public class InAppPlyersData : MonoBehaviour {
    public playerSetting[] playerData = new playerSetting[3];
}
[System.Serializable]
public class playerSetting
{
    public SkinnedMeshRenderer PlayerBody;
    public Texture[] playerTexture;
    public Texture[] wingsTexture;
    public int[] TexturePrices;
    public GameObject[] playerGlasses;
    public int[] GlassesPrices;
    public GameObject[] playerHats;
    public int[] HatsPrices;
}
