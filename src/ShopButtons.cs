/*
 * Marks the upgrades already bought in the shop. Each time the object is enabled, it reads the
 * flags written by ShopController.purchaseYes and, for each flag set to "True", shows the
 * purchased overlay and hides the buy button. Items 1 and 2 (health and bullets) aren't touched
 * here, so they stay buyable.
 */
using UnityEngine;
using System;

[Serializable]
public class ShopButtons : MonoBehaviour {


    public GameObject item1;
    public GameObject item2;
    public GameObject item3;
    public GameObject item4;
    public GameObject item5;
    public GameObject item6;
    public GameObject item7;

    public GameObject item1Purchased;
    public GameObject item2Purchased;
    public GameObject item3Purchased;
    public GameObject item4Purchased;
    public GameObject item5Purchased;
    public GameObject item6Purchased;
    public GameObject item7Purchased;

	void Start () 
    {
	}


    /// <summary>
    /// Running on every enable means reopening the shop shows purchases made since it was last
    /// open. A flag that is not "True" leaves that item as it is.
    /// </summary>
    void OnEnable()
    {
        //isSilencedBarrel
        if(PlayerPrefs.GetString("isSilencedBarrel")=="True")
        {
            item3Purchased.SetActive(true);
            item3.SetActive(false);
        }

        //isRubberSole
        if(PlayerPrefs.GetString("isRubberSole")=="True")
        {
            item4Purchased.SetActive(true);
            item4.SetActive(false);
        }

        //isArmourUpgraded
        if(PlayerPrefs.GetString("isArmourUpgraded")=="True")
        {
            item5Purchased.SetActive(true);
            item5.SetActive(false);
        }

        //isNightVision
        if(PlayerPrefs.GetString("isNightVision")=="True")
        {
            item6Purchased.SetActive(true);
            item6.SetActive(false);
        }

        // isGPSAllowed
        if(PlayerPrefs.GetString("isGPSAllowed")=="True")
        {
            item7Purchased.SetActive(true);
            item7.SetActive(false);
        }
    }


	void Update () 
    {
	}
}
