/*
 * Switches the store between its coins, cars and packages tabs; each click shows one content panel
 * and hides the other two, so after any click exactly one is active.
 */
using UnityEngine;

public class InAppStoreModeChange : MonoBehaviour
{

	public GameObject coinsContents;
	public GameObject carsContents;
	public GameObject packagesContents;

	public void CoinClick()
	{
		coinsContents.SetActive(true);
		carsContents.SetActive(false);
		packagesContents.SetActive(false);
	}

	public void CarsClick()
	{
		carsContents.SetActive(true);
		coinsContents.SetActive(false);
		packagesContents.SetActive(false);
	}

	public void PackagesClick()
	{
		packagesContents.SetActive(true);
		coinsContents.SetActive(false);
		carsContents.SetActive(false);
	}
}
