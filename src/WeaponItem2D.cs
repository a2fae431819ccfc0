/*
 * Holds one weapon's inspector data behind getters. In Awake it registers with the first active
 * WeaponStoreManager2D, and it makes its own button open this weapon in that store. The store
 * found there is kept in the click handler, and SetWeaponStatus toggles the lock child.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A weapon's button in a store showcase. Its first child is the Image that the store tints.
/// </summary>
public class WeaponItem2D : MonoBehaviour
{
    [SerializeField]
    private int weaponIndex;

    [SerializeField]
    private string weaponName;

    [SerializeField]
    private int weaponPrice;

    [SerializeField]
    private string weaponInAppPrice;

    [SerializeField]
    private string weaponSKU;

    [SerializeField]
    private Sprite weaponSprite;

    [SerializeField]
    private float weaponAccuracy;

    [SerializeField]
    private float weaponDamage;

    [SerializeField]
    private float weaponRange;

    [SerializeField]
    private bool isPurchaseable;

    [SerializeField]
    private GameObject img_Lock;

    private void Awake()
    {
        // Registered in Awake, so the store knows every weapon before its Init runs.
        WeaponStoreManager2D store = FindObjectOfType<WeaponStoreManager2D>();
        // With no active store in the scene, store is null and this call throws.
        store.InitGameWeaponsList(this);
        // Needs a Button on the same object; without one, GetComponent gives null and this line
        // throws.
        GetComponent<Button>().onClick.AddListener(() =>
        {
            GameConfiguration.PlayButtonSound();
            store.InitWeapon(this);
        });
    }

    public int GetWeaponIndex() { return weaponIndex; }

    public string GetWeaponName() { return weaponName; }

    public int GetWeaponPrice() { return weaponPrice; }

    public string GetWeaponInAppPrice() { return weaponInAppPrice; }

    public string GetWeaponSKU() { return weaponSKU; }

    public Sprite GetWeaponSprite() { return weaponSprite; }

    public float GetWeaponAccracy() { return weaponAccuracy; }

    public float GetWeaponDamage() { return weaponDamage; }

    public float GetWeaponRange() { return weaponRange; }

    public bool IsWeaponPurchaseable() { return isPurchaseable; }

    public void SetWeaponStatus(bool status)
    {
        // True shows the lock object and false hides it.
        GameConfiguration.SetGameObjectStatus(img_Lock, status);
    }
}
