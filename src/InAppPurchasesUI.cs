/*
 * Coin store panel. Start writes each offer's price, prefixed with a dollar sign, and its coin
 * reward into the five pairs of text fields. The panel hides itself when Back or Escape is
 * pressed, and the rewarded-video button goes through the static AdMob helper.
 */
using UnityEngine;
using UnityEngine.UI;
public class InAppPurchasesUI : MonoBehaviour
{

	public GameObject sliderUI;
	public GameObject uiManager;
	public GameObject upgradeUI;
	public Profile profile;
	public InAppBtn inApppurchases;
	[Header("Text Fields")]
	public Text firstOfferText;
	public Text secondOfferText;
	public Text thirdOfferText;
	public Text fourthOfferText;
	public Text fifthOfferText;

	public Text firstRewardText;
	public Text secondRewardText;
	public Text thirdRewardText;
	public Text fourthRewardText;
	public Text fifthRewardText;
	[Header ("Amount of coins for each offer")]
	public static float firstOfferCoins = 10000;
	public static float secondOfferCoins = 30000;
	public static float thirdOfferCoins = 50000;
	public static float fourthOfferCoins = 70000;
	public static float fifthOfferCoins = 100000;
	[Header ("Price for coins")]
	public float firstOfferPrice;
	public float secondOfferPrice;
	public float thirdOfferPrice;
	public float fourthOfferPrice;
	public float fifthOfferPrice;
	// Start is called before the first frame update
	void Start()
	{
		
		firstOfferText.text = "$ "+firstOfferPrice.ToString();
		secondOfferText.text = "$ "+secondOfferPrice.ToString();
		thirdOfferText.text = "$ "+thirdOfferPrice.ToString();
		fourthOfferText.text = "$ "+fourthOfferPrice.ToString();
		fifthOfferText.text = "$ "+fifthOfferPrice.ToString();

		firstRewardText.text = firstOfferCoins.ToString();
		secondRewardText.text = secondOfferCoins.ToString();
		thirdRewardText.text = thirdOfferCoins.ToString();
		fourthRewardText.text = fourthOfferCoins.ToString();
		fifthRewardText.text = fifthOfferCoins.ToString();
	}

	// Update is called once per frame
	void Update()
	{
		// On Android the device back button arrives as Escape, so this closes the panel the same
		// way the Back button does.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			OnBackClicked();
		}
	}


	public void OnBackClicked()
	{
		gameObject.SetActive(false);
	}

	public void OnPurchaseClicked(int id)
	{
		
	}

	public void OnRewardedVideoClicked()
	{
		GoogleMobileAdsDemoScript.adMob.ShowRewardBasedVideo();
	}
}
