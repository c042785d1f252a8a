/*
 * Maps a button index 0 to 4 to the five coin pack SKUs, smallest first, and forwards it to the
 * InAppBtn component on the object named OpenIAB; any other index does nothing.
 */
using UnityEngine;

public class InAppPurchased : MonoBehaviour
{
    public void Clicked(int inappNumber)
    {
        // The object is looked up by name on every click, so it must exist and carry an InAppBtn.
        switch (inappNumber)
        {
            case 0: GameObject.Find("OpenIAB").GetComponent<InAppBtn>().PurchaseCall(InAppBtn.SKU_10000_COINS);
                break;
            case 1: GameObject.Find("OpenIAB").GetComponent<InAppBtn>().PurchaseCall(InAppBtn.SKU_50000_COINS);
                break;
            case 2: GameObject.Find("OpenIAB").GetComponent<InAppBtn>().PurchaseCall(InAppBtn.SKU_100000_COINS);
                break;
            case 3: GameObject.Find("OpenIAB").GetComponent<InAppBtn>().PurchaseCall(InAppBtn.SKU_1000000_COINS);
                break;
            case 4: GameObject.Find("OpenIAB").GetComponent<InAppBtn>().PurchaseCall(InAppBtn.SKU_2000000_COINS); 
                break;
            default:
                break;
        }
    }
}
