/*
 * Shop for one character's textures, hats and glasses, all taken from playerData[p]. Ownership of
 * each item is a PlayerPrefs int keyed by the item object's name, the current picks are stored
 * under setTexture, setHat and setShades, and coins are stored under "Score". The Choose methods
 * preview an item and show Buy or Play depending on ownership. checkToBuy charges the price of the
 * item selected in the tab that itemType marks, or opens the video panel when coins fall short. A
 * completed rewarded video adds 1000 coins.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class inappurchase : MonoBehaviour {

	public GameObject BuyBtn;
	public GameObject TexturesPnl,HatsPnl,GlassesPnl;
	public GameObject playbtn;
	public Text scoretxt,Playerprice;
	/// <summary>
	/// Indices into the current player's item arrays; each must be valid for both the item array
	/// and its matching price array.
	/// </summary>
	public int textureNo,HatNo,GlassesNo;
	private string setTexture;
	/// <summary>
	/// Index of the shown player in playerData; only Start assigns it, always to 0.
	/// </summary>
	private int p;
	public static int count = 0;
	/// <summary>
	/// Starts at 1 to match the textures tab that Start opens; the Open*Pnl methods change it.
	/// </summary>
	int itemType = 1;
	private int scorecount;
	public static int set;
	public GameObject watchVideoPanel;
	public playerSetting[] playerData = new playerSetting[3];

	void Start() 
	{
		playbtn.SetActive (true);
		// After a finished game, coins, picks and ownership of items from index 1 up are wiped for
		// every player. The loop length comes from playerTexture, so the glasses and hat arrays
		// need at least as many entries.
		if(PlayerPrefs.GetInt ("gameEnd") == 1) 
		{
			PlayerPrefs.SetInt ("Score", 0);
			PlayerPrefs.SetInt ("setTexture", 0);
			PlayerPrefs.SetInt ("setHat", 0);
			PlayerPrefs.SetInt ("setShades", 0);
			PlayerPrefs.SetInt ("gameEnd", 0);

			int i, j;
			for (i = 0; i < playerData.Length; i++) 
			{
				for (j = 1; j < playerData[i].playerTexture.Length; j++) 
				{
					PlayerPrefs.SetInt (playerData[i].playerTexture [j].name, 0);
					PlayerPrefs.SetInt (playerData[i].playerGlasses [j].name, 0);
					PlayerPrefs.SetInt (playerData[i].playerHats [j].name, 0);
				}
			}
		}
		// A completed rewarded video calls onRewardedVideoCompleted, which grants the coins.
		ConsoliAds.onRewardedVideoAdCompletedEvent += onRewardedVideoCompleted;


		BuyBtn.SetActive (false);
		p = 0;
		count = 0;
		textureNo = PlayerPrefs.GetInt ("setTexture");
		HatNo = PlayerPrefs.GetInt ("setHat");
		GlassesNo = PlayerPrefs.GetInt ("setShades");

		// Item 0 in each list is marked owned, so the default look can always be played.
		PlayerPrefs.SetInt (playerData[p].playerTexture [0].name, 1);
		PlayerPrefs.SetInt (playerData[p].playerGlasses [0].name, 1);
		PlayerPrefs.SetInt (playerData[p].playerHats [0].name, 1);
		
		// Each call previews the saved pick and sets Buy/Play; ChooseShades runs last, so its
		// ownership result decides which button shows.
		ChooseTexture (textureNo);
		ChooseHat(HatNo);
		ChooseShades(GlassesNo);
		TexturesPnl.SetActive (true);
		HatsPnl.SetActive (false);
		GlassesPnl.SetActive (false);
		scorecount = PlayerPrefs.GetInt("Score");
		scoretxt.text = scorecount.ToString ();
	}

	void Update()
	{
		// Reading Score every frame keeps the label in step with changes made by buy or the video
		// reward.
		scorecount = PlayerPrefs.GetInt("Score");
		scoretxt.text = scorecount.ToString ();
	}

	public void buy(string item,int price) 
	{
		// Subtracts from the cached scorecount, for example 1500 coins minus a price of 400 leaves
		// 1100.
		PlayerPrefs.SetInt (item, 1);
		scorecount = scorecount - price;
		PlayerPrefs.SetInt("Score",scorecount);
		playbtn.SetActive (true);
		BuyBtn.SetActive (false);
	}
	public void play()
	{
		print (PlayerPrefs.GetInt ("setTexture"));
		print (PlayerPrefs.GetInt("setHat"));
		print (PlayerPrefs.GetInt("setShades"));
		SceneManager.LoadScene ("Loading");
	}

	/*
	 * 1) Textures
	 * 2) Hats
	 * 3) Glasses
	 * **/

	//To check if player can buy the particular item or no
	public void checkToBuy()
	{
		int price = 0;
		string itemName = string.Empty;

		// The default case leaves price at 0 and the name empty.
		switch (itemType) 
		{
		case 1:
			
			price = playerData[p].TexturePrices [textureNo];
			itemName = playerData[p].playerTexture [textureNo].name;
			break;
		case 2:
			
			price = playerData[p].HatsPrices [HatNo];
			itemName = playerData[p].playerHats [HatNo].name;
			break;
		case 3:
			
			price = playerData[p].GlassesPrices [GlassesNo];
			itemName = playerData[p].playerGlasses [GlassesNo].name;
			break;
		default:
			
			break;
		}

		// Equal counts as affordable, so 500 coins buy a 500-coin item and leave 0.
		if (scorecount >= price) 
		{
			buy (itemName, price);
			// The setting to store is chosen by the substrings "Texture", "Hat" or "Shade" in the
			// item name, so item names must contain one of them.
			if (itemName.Contains ("Texture"))
				PlayerPrefs.SetInt ("setTexture", textureNo);
			else if (itemName.Contains ("Hat"))
				PlayerPrefs.SetInt ("setHat", HatNo);
			else if (itemName.Contains ("Shade"))
				PlayerPrefs.SetInt ("setShades", GlassesNo);
		} 
		else 
		{
			watchVideoPanel.SetActive (true);
		}
	}

	public void close()
	{
		BuyBtn.SetActive (true);
		playbtn.SetActive (false);
	}

	public void getCoins()
	{
		watchVideoPanel.SetActive (true);
	}

	public void ifVideoNotWatched()
	{
		BuyBtn.SetActive(true);
		playbtn.SetActive (false);
	}

	public void watchVideo()
	{
		ConsoliAds.Instance.LoadRewarded (4);
		ConsoliAds.Instance.ShowRewardedVideo (4);
	}

	private void onRewardedVideoCompleted()
	{
		BuyBtn.SetActive(true);
		playbtn.SetActive(false);
		watchVideoPanel.SetActive (false);
		// Score is read again before adding, so 200 stored coins become 1200. The Buy button
		// returns so the purchase can be tried again.
		scorecount = PlayerPrefs.GetInt ("Score");
		scorecount = scorecount + 1000;

		PlayerPrefs.SetInt ("Score", scorecount);
		scorecount = PlayerPrefs.GetInt ("Score");
		scoretxt.text = scorecount.ToString ();
	}

	public void NowatchVideo()
	{
		watchVideoPanel.SetActive (false);
		BuyBtn.SetActive (true);
		playbtn.SetActive (false);
	}

	public void GotoHome()
	{
		SceneManager.LoadScene ("MainMenu");
	}

	public void ChooseTexture(int x) 
	{
		textureNo = x;
		// Material slot 0 takes the wings texture and slot 1 the body texture at the same index,
		// so wingsTexture must line up with playerTexture.
		playerData[p].PlayerBody.materials [0].mainTexture = playerData[p].wingsTexture [textureNo];
		playerData [p].PlayerBody.materials [1].mainTexture = playerData [p].playerTexture [textureNo];

		Playerprice.text = playerData [p].TexturePrices [textureNo].ToString ();
		// An unset key reads as 0, which means not owned; owned textures are also saved as the
		// current pick.
		if (PlayerPrefs.GetInt (playerData [p].playerTexture [textureNo].name) == 0) 
		{
			BuyBtn.SetActive (true);
			playbtn.SetActive (false);
		}

		if (PlayerPrefs.GetInt (playerData [p].playerTexture [textureNo].name) == 1) 
		{
			BuyBtn.SetActive (false);
			playbtn.SetActive (true);
			PlayerPrefs.SetInt ("setTexture", textureNo);

		}
	}

	public void ChooseHat(int x)
	{
		// Hides the hat at the old index before switching, so only one hat is visible at a time.
		playerData [p].playerHats [HatNo].SetActive (false);
		HatNo = x;
		playerData [p].playerHats [HatNo].SetActive(true);

		Playerprice.text = playerData [p].HatsPrices [HatNo].ToString ();

		if (PlayerPrefs.GetInt (playerData [p].playerHats [HatNo].name) == 0) 
		{
			BuyBtn.SetActive (true);
			playbtn.SetActive (false);
		}

		if (PlayerPrefs.GetInt (playerData [p].playerHats [HatNo].name) == 1) 
		{
			BuyBtn.SetActive (false);
			playbtn.SetActive (true);
			PlayerPrefs.SetInt ("setHat", HatNo);
		}
	}

	public void ChooseShades(int x)
	{
		// The glasses use the same hide-then-show swap as hats.
		playerData [p].playerGlasses [GlassesNo].SetActive (false);
		GlassesNo = x;
		playerData [p].playerGlasses [GlassesNo].SetActive (true);

		Playerprice.text = playerData [p].GlassesPrices [GlassesNo].ToString ();

		if (PlayerPrefs.GetInt (playerData [p].playerGlasses [GlassesNo].name) == 0) 
		{
			BuyBtn.SetActive (true);
			playbtn.SetActive (false);
		}

		if (PlayerPrefs.GetInt (playerData [p].playerGlasses [GlassesNo].name) == 1) 
		{
			BuyBtn.SetActive (false);
			playbtn.SetActive (true);
			PlayerPrefs.SetInt ("setShades", GlassesNo);
		}
	}

	public void OpenTexturesPnl()
	{
		// Switching tabs previews that tab's current item again, so Buy/Play reflects that
		// category.
		TexturesPnl.SetActive (true);
		HatsPnl.SetActive (false);
		GlassesPnl.SetActive (false);
		itemType = 1;
		ChooseTexture (textureNo);

		Playerprice.text = playerData [p].TexturePrices [textureNo].ToString ();
	}

	public void OpenHatsPnl()
	{
		TexturesPnl.SetActive (false);
		HatsPnl.SetActive (true);
		GlassesPnl.SetActive (false);
		itemType = 2;
		ChooseHat(HatNo);

		Playerprice.text = playerData [p].HatsPrices [HatNo].ToString ();
	}

	public void OpenShadesPnl()
	{
		TexturesPnl.SetActive (false);
		HatsPnl.SetActive (false);
		GlassesPnl.SetActive (true);
		itemType = 3;
		ChooseShades(GlassesNo);

		Playerprice.text = playerData [p].GlassesPrices [GlassesNo].ToString ();
	}
}
