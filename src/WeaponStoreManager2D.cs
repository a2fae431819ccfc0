/*
 * Drives a weapon store screen where the player browses weapons by category, sees each weapon's
 * stats and lock state, and buys it with saved cash or an in-app purchase. Awake wires the
 * buttons, weapon items register themselves through InitGameWeaponsList, and Init then opens the
 * last saved category and draws its weapon. InitWeapon is the single redraw path that every
 * selection or purchase goes through, and it sets currentWeapon, which purchase and Next then act
 * on. Ownership, cash, the selected weapon and the last category are all read from and written to
 * GameConfiguration keys.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponStoreManager2D : MonoBehaviour {

    #region Fields

    #region SerializeFields

    [SerializeField]
    private Button btn_Back;

    [SerializeField]
    private Button btn_Next;

    [SerializeField]
    private Button btn_Purchase;

    [SerializeField]
    private Button btn_UnLocKAll;

    [SerializeField]
    private Button btn_Pistol;

    [SerializeField]
    private Button btn_Assault;

    [SerializeField]
    private Button btn_Sniper;

    [SerializeField]
    private Slider sldr_Accuracy;

    [SerializeField]
    private Slider sldr_Damge;

    [SerializeField]
    private Slider sldr_Range;

    [SerializeField]
    private Image img_SelectedWeapon;

    [SerializeField]
    private Image img_Locked;

    [SerializeField]
    private Text txt_WeaponName;

    [SerializeField]
    private Text txt_weaponPrice;

    [SerializeField]
    private Sprite spr_SelectedBox;

    [SerializeField]
    private Sprite spr_UnSelectedBox;

    #endregion

    #region Private Fields
    /// <summary>
    /// Filled only from outside through InitGameWeaponsList, in registration order; GetWeapon and
    /// GetWeaponItem read element 0 before searching, so the list must hold at least one weapon
    /// before either is called.
    /// </summary>
    private List<WeaponItem2D> gameWeapons = new List<WeaponItem2D>();

    /// <summary>
    /// Built in Awake so OnChangeWeaponsPanel can reset all three category buttons to the
    /// unselected sprite.
    /// </summary>
    private Button[] weaponsTypeButton;

    /// <summary>
    /// Set only by InitWeapon; Next and Purchase act on it, so InitWeapon (or Init) must have run
    /// before those buttons are pressed.
    /// </summary>
    private WeaponItem2D currentWeapon;

    /// <summary>
    /// Indexed by the index field of the matching WeaponShowCaseAttributes entry; only that
    /// category's object is left active.
    /// </summary>
    [SerializeField]
    private GameObject [] weaponsShowCase;

    [SerializeField]
    private WeaponShowCaseAttributes[] weaponShowCaseAttributes;

    #endregion

    #endregion

    #region Unity Callback Methods

    /// <summary>
    /// The category buttons capture their own enum value and button, so one handler serves all
    /// three tabs.
    /// </summary>
    private void Awake()
    {
        btn_Back.onClick.AddListener(OnBack);
        btn_Next.onClick.AddListener(OnNext);
        btn_Purchase.onClick.AddListener(OnPurchaseWeapon);
        btn_UnLocKAll.onClick.AddListener(OnUnLockAll);
        btn_Pistol.onClick.AddListener(delegate { OnChangeWeaponsPanel(WeaponType2D.SideArms, btn_Pistol); }); 
        btn_Assault.onClick.AddListener(delegate { OnChangeWeaponsPanel(WeaponType2D.Assault, btn_Assault); });
        btn_Sniper.onClick.AddListener(delegate { OnChangeWeaponsPanel(WeaponType2D.Sniper, btn_Sniper); });
        InitWeaponsTypeButtonArray();
    }

    private void Start()
    {
    }

    #endregion

    #region Private Methods

    private void InitWeaponsTypeButtonArray()
    {
        weaponsTypeButton = new Button[3];
        weaponsTypeButton[0] = btn_Pistol;
        weaponsTypeButton[1] = btn_Assault;
        weaponsTypeButton[2] = btn_Sniper;
    }

    /// <summary>
    /// Needs gameWeapons populated and Awake already run. The saved string is the enum name that
    /// OnChangeWeaponsPanel writes, and a missing or unknown value falls to the SideArms branch.
    /// GetWeapon returns the first registered weapon if no weapon reports the given index.
    /// </summary>
    public void Init()
    {
        switch (GameConfiguration.GetStringGameKeyValue(GameConfiguration.selectedLastWeaponTypeKey))
        {
            case "SideArms":
            default:
                OnChangeWeaponsPanel(WeaponType2D.SideArms, btn_Pistol);
                InitWeapon(GetWeapon(0));
                break;

            case "Assault":
                OnChangeWeaponsPanel(WeaponType2D.Assault, btn_Assault);
                InitWeapon(GetWeapon(6));
                break;

            case "Sniper":
                OnChangeWeaponsPanel(WeaponType2D.Sniper, btn_Sniper);
                InitWeapon(GetWeapon(15));
                break;
        }
    }

    private void OnBack()
    {
        GameConfiguration.PlayButtonSound();
        UIManager.Instance.GoBack();
    }

    /// <summary>
    /// The selected weapon index is saved before the loading screen is shown. The ad call is
    /// skipped when no IntegrationManager instance exists.
    /// </summary>
    private void OnNext()
    {
        GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.selectedWeapon, currentWeapon.GetWeaponIndex());
        UILoading loading = FindObjectOfType<UILoading>();
        loading.Init("GamePlayJungle");
        UIManager.Instance.GoToScreen(UIScreenType.Loading);

        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.AdsPlacement(eventcall.levelfail);
        }

        Debug.Log(GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.selectedWeapon));
    
        GameConfiguration.PlayButtonSound();
    }

    /// <summary>
    /// Buys with in-game cash when affordable. For example, price 500 with 800 cash leaves 300,
    /// marks the weapon's name key as 1 (owned) and redraws it. Otherwise it offers an in-app
    /// purchase through a two-button popup.
    /// </summary>
    private void OnPurchaseWeapon()
    {
        int price = 0;
        int currentCash = 0;
        price = currentWeapon.GetWeaponPrice();
        currentCash = GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameCashKey);
        
        if (price <= currentCash)
        {
            currentCash = currentCash - price;
            GameConfiguration.SetIntegerGameKeyValue(currentWeapon.GetWeaponName(), 1);
            GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameCashKey, currentCash);
            GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.selectedWeapon, currentWeapon.GetWeaponIndex());
            InitWeapon(currentWeapon);
            FindObjectOfType<UITopBar>().InitCashInHand();
        }

        else
        {
            // The BUY and CANCEL lambdas read currentWeapon when pressed, not when the popup is
            // built.
            UIManager.Instance.ShowPopup(UIPopupType.TwoButtonPopup, "SORRY", "You don't have enough cash to purchase this weapon. \n Watch AD to get some free cash. \n OR \n Buy for " + currentWeapon.GetWeaponInAppPrice() + " .",
            new KeyValuePair<string, Action>("BUY", () =>
            {
                DoInApp(currentWeapon.GetWeaponSKU());
            }),
            new KeyValuePair<string, Action>("CANCEL", () =>
            {
                UIManager.Instance.DismissPopup();
            }));
        }
        GameConfiguration.PlayButtonSound();
    }

    /// <summary>
    /// The purchase result arrives through the callback, which routes the SKU to OnItemPurchased;
    /// the button sound plays right away, whatever the outcome.
    /// </summary>
    private void DoInApp(string sku)
    {
        IntegrationManager.Instance.PurchaseProduct(sku, () =>
        {
            OnItemPurchased(sku);
        });

        GameConfiguration.PlayButtonSound();
    }

    private void OnUnLockAll()
    {
        UIManager.Instance.ShowPopup(UIPopupType.TwoButtonPopup, "Unlock All", "Want to purchase Ad free version with all levels and weapon unlocked?",
        new KeyValuePair<string, Action>("YES", () =>
        {
            IntegrationManager.Instance.PurchaseProduct("unlock_all", () =>
            {
                OnItemPurchased("unlock_all");
            });
        }),
        new KeyValuePair<string, Action>("CANCEL", () =>
        {
            UIManager.Instance.DismissPopup();
        }));

        GameConfiguration.PlayButtonSound();
    }

    /// <summary>
    /// The "unlock_all" SKU unlocks every weapon; any other SKU is matched to a weapon by
    /// GetWeaponItem, marked owned and redrawn, and the popup is dismissed.
    /// </summary>
    private void OnItemPurchased(string sku)
    {
        if (sku.Equals("unlock_all"))
        {
            UnLockAllGuns();
        }
        else
        {
            WeaponItem2D weaponitem = GetWeaponItem(sku);

            if (!weaponitem.Equals(null))
            {
                GameConfiguration.SetIntegerGameKeyValue(weaponitem.GetWeaponName(), 1);
                InitWeapon(weaponitem);
                UIManager.Instance.DismissPopup();
            }
        }
    }

    /// <summary>
    /// Returns the first weapon whose SKU matches. Each non-matching item sets tempItem to null, so
    /// with a non-empty list and no match the result is null.
    /// </summary>
    private WeaponItem2D GetWeaponItem(string sku)
    {
        WeaponItem2D tempItem = gameWeapons[0];

        foreach (WeaponItem2D item in gameWeapons)
        {
            if (item.GetWeaponSKU().Equals(sku))
            {
                tempItem = item;
                break;
            }

            tempItem = null;
        }
        return tempItem;
    }

    private void UnLockAllGuns()
    {
        foreach (WeaponItem2D item in gameWeapons)
        {
            GameConfiguration.SetIntegerGameKeyValue(item.GetWeaponName(), 1);
        }
        // Init resets currentWeapon to the saved category's default weapon, or to SideArms' when
        // none is saved. The next line then redraws that weapon now that it is unlocked.
        Init();
        InitWeapon(currentWeapon);
        // Rebuilds the array with the same three buttons it already held.
        InitWeaponsTypeButtonArray();
    }

    /// <summary>
    /// Deselects every tab and hides every showcase before enabling the chosen pair, so exactly one
    /// tab looks selected and one showcase is active. The saved type string is what Init switches
    /// on next time.
    /// </summary>
    private void OnChangeWeaponsPanel(WeaponType2D type, Button btn)
    {
       int index = GetWeaponShowCaseIndex(type);

       foreach (Button button in weaponsTypeButton)
       {
            button.image.sprite = spr_UnSelectedBox;
       }
       
       foreach (GameObject showCase in weaponsShowCase)
       {
            GameConfiguration.SetGameObjectStatus(showCase, false);
       }

       btn.image.sprite = spr_SelectedBox;
       GameConfiguration.SetGameObjectStatus(weaponsShowCase[index], true);
       GameConfiguration.SetStringGameKeyValue(GameConfiguration.selectedLastWeaponTypeKey, type.ToString());
       GameConfiguration.PlayButtonSound();
    }


    /// <summary>
    /// If several entries share a type, the last one wins; with no match, showcase 0 is used.
    /// </summary>
    private int GetWeaponShowCaseIndex(WeaponType2D type)
    {
        int index = 0;

        foreach (WeaponShowCaseAttributes wpnAttr in weaponShowCaseAttributes)
        {
            if (type.Equals(wpnAttr.type))
            {
                index = wpnAttr.index;
            }
        }

        return index; 
    }

    /// <summary>
    /// Only a stored value of exactly 1 counts as owned; any other value means not owned.
    /// </summary>
    private bool GetWeaponPurchasedStatus(string weaponName)
    {
        bool status = false;
        if (GameConfiguration.GetIntegerGameKeyValue(weaponName).Equals(1))
        {
            status = true;
        }
        return status;
    }

    private WeaponItem2D GetWeapon(int index)
    {
        WeaponItem2D tempitem = gameWeapons[0];

        foreach (WeaponItem2D item in gameWeapons)
        {

            if (item.GetWeaponIndex().Equals(index))
            {
                tempitem = item;
                break;
            }
        }
        return tempitem;
    }

    /// <summary>
    /// Sizes the preview image to the sprite's rect, so it shows at its pixel size. Weapons that
    /// are not purchasable, or that are already owned, get the owned layout; unowned purchasable
    /// weapons show price, lock and Purchase and hide Next.
    /// </summary>
    public void InitWeapon(WeaponItem2D weapon)
    {
        currentWeapon = weapon;

        var imgTransform = img_SelectedWeapon.GetComponent<RectTransform>();
        imgTransform.sizeDelta = new Vector2(currentWeapon.GetWeaponSprite().rect.width, currentWeapon.GetWeaponSprite().rect.height);
        img_SelectedWeapon.sprite = currentWeapon.GetWeaponSprite();

        txt_WeaponName.text = currentWeapon.GetWeaponName();
        sldr_Accuracy.value = currentWeapon.GetWeaponAccracy();
        sldr_Damge.value = currentWeapon.GetWeaponDamage();
        sldr_Range.value = currentWeapon.GetWeaponRange();

        if(currentWeapon.IsWeaponPurchaseable())
        {
            if(GetWeaponPurchasedStatus(currentWeapon.GetWeaponName()))
            {
                WeaponPurchasedStats();
                weapon.SetWeaponStatus(false);
            }
            else
            {
                txt_weaponPrice.text = currentWeapon.GetWeaponPrice().ToString();
                GameConfiguration.SetGameObjectStatus(txt_weaponPrice.gameObject, true);
                GameConfiguration.SetGameObjectStatus(img_Locked.gameObject, true);
                GameConfiguration.SetGameObjectStatus(btn_Purchase.gameObject, true);
                GameConfiguration.SetGameObjectStatus(btn_Next.gameObject, false);
            }
        }

        else
        {
            WeaponPurchasedStats();
        }
       
        // Resets every weapon's first child image to white, then tints the current one green, so
        // only one entry stays highlighted.
        foreach (WeaponItem2D item in gameWeapons)
        {
            item.gameObject.transform.GetChild(0).GetComponent<Image>().color = Color.white;
        }

        currentWeapon.gameObject.transform.GetChild(0).GetComponent<Image>().color = Color.green;
    }

    /// <summary>
    /// Appends without a duplicate check; registering a weapon twice gives it two entries in the
    /// highlight loop.
    /// </summary>
    public void InitGameWeaponsList(WeaponItem2D weapon)
    {
        gameWeapons.Add(weapon);
    }

    /// <summary>
    /// Also saves the current weapon as the selected one, so drawing any owned or free weapon makes
    /// it the saved selection.
    /// </summary>
    private void WeaponPurchasedStats()
    {
        GameConfiguration.SetGameObjectStatus(txt_weaponPrice.gameObject, false);
        GameConfiguration.SetGameObjectStatus(img_Locked.gameObject, false);
        GameConfiguration.SetGameObjectStatus(btn_Purchase.gameObject, false);
        GameConfiguration.SetGameObjectStatus(btn_Next.gameObject, true);
        GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.selectedWeapon, currentWeapon.GetWeaponIndex());
    }

    #endregion

    #region  Serializable-Config
    /// <summary>
    /// Maps a weapon category to its position in weaponsShowCase.
    /// </summary>
    [Serializable]
    public class WeaponShowCaseAttributes
    {
        public WeaponType2D type;
        public int index;
    }

    #endregion

}
