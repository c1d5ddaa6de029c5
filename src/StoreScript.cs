/*
 * Runs a store screen that pages through five items by index and shows each item's heading, sprite
 * and bought state from Constant.Store and PreferenceManager. It also handles the select, buy,
 * restore and ad-removal buttons. Indexes 0 to 3 are weapons that can be equipped once bought;
 * index 4 is a missile item bought again and again with in-game cash, which opens the in-app panel
 * when cash is short. The arrow buttons change weaponIndex and then call updateDetails to redraw.
 */
using UnityEngine;

public class StoreScript : MonoBehaviour
{
    /// <summary>
    /// Matches the index range 0 to 4 that the arrow buttons allow.
    /// </summary>
    private const int TOTAL_ITEMS = 5;

    private int weaponIndex;

    [SerializeField]
    private TextMesh Heading;

    [SerializeField]
    private TextMesh Cost;

    [SerializeField]
    private TextMesh CurrentCash;

    [SerializeField]
    private TextMesh HunterCount;

    [SerializeField]
    private tk2dSprite WeaponImage;

    [SerializeField]
    private GameObject BuyButton;

    [SerializeField]
    private GameObject InAppPanel;

    [SerializeField]
    private GameObject Container;

    public GameObject MainMenu;

    private InAppHandler inapp;

    private void Start()
    {
        // Needs an object named InAppHandler in the scene; the restore and ad-removal buttons use
        // this cached reference.
        this.inapp = GameObject.Find("InAppHandler").GetComponent<InAppHandler>();
        this.updateCash();
        AdManager.ShowPHContent("store_open");
        Constant.Current_Scene = Constant.Scenes.Store;
        if (Constant.comingFromGameplay)
        {
            // Coming from gameplay jumps straight to the missile item; otherwise the index starts
            // at its default of 0.
            this.weaponIndex = 4;
        }
        this.updateDetails();
    }

    public void updateCash()
    {
        this.CurrentCash.text = string.Empty + PreferenceManager.GetCash();
    }

    public void updateDetails()
    {
        bool isBought = PreferenceManager.GetIsWeaponBought(this.weaponIndex);
        // Constant.Store.HEADING and SPRITEIDS must have an entry for every index from 0 to 4.
        this.Heading.text = Constant.Store.HEADING[this.weaponIndex];
        this.WeaponImage.spriteId = Constant.Store.SPRITEIDS[this.weaponIndex];
        this.HunterCount.text = "You have " + PreferenceManager.getHunterWeaponCount() + " missiles";
        if (this.isHunterWeapon())
        {
            this.updateHunterText();
        }
        this.BuyButtonVisibility(isBought);
        this.updateSelection();
    }

    public void updateSelection()
    {
    }

    public void updateHunterText()
    {
        this.HunterCount.text = "You have " + PreferenceManager.getHunterWeaponCount() + " missiles";
    }

    public void BuyButtonVisibility(bool isBought)
    {
        this.BuyButton.SetActive(!isBought);
    }

    public void OnLeftPressed()
    {
        if (this.weaponIndex > 0)
        {
            this.weaponIndex--;
            this.updateDetails();
        }
    }

    public void OnRightPressed()
    {
        // Stops the index at 4, and OnLeftPressed stops it at 0, so neither arrow wraps around.
        if (this.weaponIndex < 4)
        {
            this.weaponIndex++;
            this.updateDetails();
        }
    }

    public void OnWeaponSelectPressed()
    {
        // The missile item is used up, not equipped, so selecting it does nothing.
        if (this.isHunterWeapon())
        {
            return;
        }
        if (PreferenceManager.GetIsWeaponBought(this.weaponIndex))
        {
            Constant.setWeaponBasedOnIndex(this.weaponIndex);
            this.updateSelection();
            Debug.Log("selected");
        }
        else
        {
            Debug.Log("weapon locked");
        }
    }

    public void OnBuyPressed()
    {
        if (!this.isHunterWeapon())
        {
            return;
        }
        if (PreferenceManager.GetCash() >= Constant.Store.COST_HUNTER)
        {
            // Example with an assumed cost of 500: 600 cash passes the check and drops to 100
            // before the missile count is updated, while 400 cash takes the else branch and opens
            // the in-app panel.
            PreferenceManager.addCash(-Constant.Store.COST_HUNTER);
            this.updateCash();
            PreferenceManager.saveHunterWeaponCount(1);
            this.updateHunterText();
        }
        else
        {
            // Hides the store contents and the banner so the in-app panel is shown on its own.
            this.Container.SetActive(false);
            AdManager.hideAdmob();
            this.InAppPanel.SetActive(true);
            Debug.Log("not enough money");
        }
    }

    public void OnPlayPressed()
    {
        // Builds the scene name from the current episode and level; for example, episode 2 level 5
        // loads "ep2lvl5".
        Application.LoadLevel("ep" + Constant.CURRENT_EPISODE + "lvl" + Constant.CURRENT_LEVEL);
    }

    public void OnMenuPressed()
    {
        Constant.resetGameplayData();
        if (base.gameObject != null)
        {
            base.gameObject.SetActive(false);
        }
        if (this.MainMenu != null)
        {
            this.MainMenu.SetActive(true);
        }
    }

    public bool isHunterWeapon()
    {
        return this.weaponIndex == 4;
    }

    public void OnRestorePurchasePressed()
    {
        this.inapp.restorePurchase();
    }

    public void OnAdsRemovedPressed()
    {
        this.inapp.Purchase_AdRemoval();
    }

    public void BackButtonPressed()
    {
        // storetoGamePlay picks the destination: false returns to the main menu scene, true marks
        // the scene as gameplay and reloads the current level.
        if (!Constant.storetoGamePlay)
        {
            Application.LoadLevel(Constant.SceneNames.MainMenu);
        }
        else if (Constant.storetoGamePlay)
        {
            Constant.Current_Scene = Constant.Scenes.Gameplay;
            Application.LoadLevel("ep" + Constant.CURRENT_EPISODE + "lvl" + Constant.CURRENT_LEVEL);
        }
    }
}
