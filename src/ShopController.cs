/*
 * Runs a two-step purchase flow. An item method records itemSelected, hides the list, and shows
 * either the confirmation panel or the low-balance notice, depending on the saved TotalCash.
 * purchaseYes then deducts the price and applies the item, and purchaseNo returns to the list.
 * Okay closes whichever notice is open. itemSelected is the state shared between the steps, so an
 * item method must run before purchaseYes. The upgrade flags it writes are read by ShopButtons,
 * EnemyAI and InstAudioGO.
 */
using UnityEngine;
using System;

[Serializable]
public class ShopController : MonoBehaviour
{
    /// <summary>
    /// Values 1 to 7 match the item methods below. 0 means none, and purchaseYes then does nothing.
    /// </summary>
    public int itemSelected;

    public GameObject confirmationPanel;
    public GameObject lowBalanceInfo;
    public GameObject purchaseSuccessful;
    public GameObject scrollPanel;
    public GameObject exitShop;
    public GameObject shopBG;
    public GameObject alreadyPurchased;

    public GameObject scrollBar;



    void Start()
    {
        itemSelected = 0;   // No item selected
    }


    void Update()
    {
    }

    public void HealthItem()
    {         // $200

        itemSelected = 1;
        scrollPanel.SetActive(false);
        scrollBar.SetActive(false);
        exitShop.SetActive(false);
        // "> 199" means at least 200, which is exactly the price deducted in purchaseYes.
        if (PlayerPrefs.GetInt ("TotalCash") > 199)
            confirmationPanel.SetActive (true);
        else
            lowBalanceInfo.SetActive(true);
    }
    public void BulletsItem()
    {           // $60

        itemSelected = 2;
        scrollPanel.SetActive(false);
        scrollBar.SetActive(false);
        exitShop.SetActive(false);
        if (PlayerPrefs.GetInt ("TotalCash") > 59)
            confirmationPanel.SetActive (true);
        else
            lowBalanceInfo.SetActive(true);
    }
    public void SilencerItem()
    {        // $1k

        itemSelected = 3;
        scrollPanel.SetActive(false);
        scrollBar.SetActive(false);
        exitShop.SetActive(false);
        if (PlayerPrefs.GetInt ("TotalCash") > 999)
            confirmationPanel.SetActive (true);
        else
            lowBalanceInfo.SetActive(true);
    }
    public void RubberSoleItem()
    {   // $2k

        itemSelected = 4;
        scrollPanel.SetActive(false);
        scrollBar.SetActive(false);
        exitShop.SetActive(false);
        if (PlayerPrefs.GetInt ("TotalCash") > 1999)
            confirmationPanel.SetActive (true);
        else
            lowBalanceInfo.SetActive(true);
    }
    public void ArmourItem()
    {       //$2k

        itemSelected = 5;
        scrollPanel.SetActive(false);
        scrollBar.SetActive(false);
        exitShop.SetActive(false);
        if (PlayerPrefs.GetInt ("TotalCash") > 1999)
            confirmationPanel.SetActive (true);
        else
            lowBalanceInfo.SetActive(true);
    }
    public void NightVisionItem()
    {   //$5k

        itemSelected = 6;
        scrollPanel.SetActive(false);
        scrollBar.SetActive(false);
        exitShop.SetActive(false);
        if (PlayerPrefs.GetInt ("TotalCash") > 4999)
            confirmationPanel.SetActive (true);
        else
            lowBalanceInfo.SetActive(true);
    }
    public void GPSItem()
    {      // $10k

        itemSelected = 7;
        scrollPanel.SetActive(false);
        scrollBar.SetActive(false);
        exitShop.SetActive(false);
        if (PlayerPrefs.GetInt ("TotalCash") > 9999)
            confirmationPanel.SetActive (true);
        else
            lowBalanceInfo.SetActive(true);
    }


    public void purchaseYes()
    {
        // Acts on whichever item the last item method recorded, and the balance was checked there.
        // The list stays hidden until Okay closes the success panel.
        switch (itemSelected)
        {
            case 1:
                PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash") - 200);
                // Health is set to 1000, not added to.
                health.s = 1000;
                confirmationPanel.SetActive(false);
                purchaseSuccessful.SetActive(true);
                break;
            case 2:
                PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash") - 60);
                // Adds 24 to the saved bullet count.
                PlayerPrefs.SetInt ("NoOfBullets", PlayerPrefs.GetInt ("NoOfBullets") + 24);
                confirmationPanel.SetActive(false);
                purchaseSuccessful.SetActive(true);
                break;
            case 3:
                PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash") - 1000);
                // InstAudioGO reads this flag when sounds are spawned, and ShopButtons reads it to
                // mark the item as bought.
                PlayerPrefs.SetString ("isSilencedBarrel", "True");
                confirmationPanel.SetActive(false);
                purchaseSuccessful.SetActive(true);
                break;
            case 4:
                PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash") - 2000);
                PlayerPrefs.SetString ("isRubberSole", "True");
                confirmationPanel.SetActive(false);
                purchaseSuccessful.SetActive(true);
                break;
            case 5:
                PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash") - 2000);
                // EnemyAI reads this flag in Start, so only enemies started after the purchase
                // take halved damage.
                PlayerPrefs.SetString ("isArmourUpgraded", "True");
                confirmationPanel.SetActive(false);
                purchaseSuccessful.SetActive(true);
                break;
            case 6:
                PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash") - 5000);
                // Like armour, this shrinks the chase range only for enemies started afterwards.
                PlayerPrefs.SetString ("isNightVision", "True");
                confirmationPanel.SetActive(false);
                purchaseSuccessful.SetActive(true);
                break;
            case 7:
                PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash") - 10000);
                // Besides saving the flag, this enables the GPSScript on the player at once, so
                // the arrows work in the current session.
                PlayerPrefs.SetString ("isGPSAllowed", "True");
                (GameObject.Find("soldier3rdPerson").GetComponent(typeof(GPSScript)) as GPSScript).enabled = true;
                confirmationPanel.SetActive(false);
                purchaseSuccessful.SetActive(true);
                break;
            default:
                break;
                }
        
    }
    /// <summary>
    /// Backs out of the confirmation and clears the selection, so a later purchaseYes does nothing
    /// until another item is chosen.
    /// </summary>
    public void purchaseNo()
    {
        confirmationPanel.SetActive(false);
        scrollPanel.SetActive(true);
        scrollBar.SetActive(true);
        exitShop.SetActive(true);
        itemSelected = 0;
    }

    /// <summary>
    /// exitShop is not hidden here, but Okay turns it on again anyway.
    /// </summary>
    public void AlreadyPurchasedThisItem()
    {
        scrollPanel.SetActive(false);
        scrollBar.SetActive(false);
        alreadyPurchased.SetActive(true);
    }



    public void Okay()
    {
        // Checks the panels in order and closes only the first one that is active, then restores
        // the list, scroll bar and exit button.
        if(purchaseSuccessful.activeInHierarchy)
        {
            purchaseSuccessful.SetActive(false);
            scrollPanel.SetActive(true);
            scrollBar.SetActive(true);
            exitShop.SetActive(true);
        }
        else if(lowBalanceInfo.activeInHierarchy)
        {
            lowBalanceInfo.SetActive(false);
            scrollPanel.SetActive(true);
            scrollBar.SetActive(true);
            exitShop.SetActive(true);
        }   
        else if(alreadyPurchased.activeInHierarchy)
        {
            alreadyPurchased.SetActive(false);
            scrollPanel.SetActive(true);
            scrollBar.SetActive(true);
            exitShop.SetActive(true);
        }
    }
}
