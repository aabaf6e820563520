/*
 * Runs the gun store screen: the player picks a gun with SwitchGun, and Equip acts on that choice.
 * SwitchGun records the picked key in static state and updates the icon, price label and preview.
 * Equip looks up that key in the gun data built in Awake and shows a dialog for not enough cash,
 * equip or buy. Its OK button is what actually equips or buys. Buying calls
 * ApplicationController.BuyGun, which in turn calls InventoryUpdate to refresh the money labels
 * and the equipped-gun icon.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.UI;

public class GunStoreController : MonoBehaviour
{

    /// <summary>
    /// Key of the gun picked in the store, which Equip acts on; it starts as the same default that
    /// SafeCurrentGun falls back to.
    /// </summary>
    private static string _key = Consts.gun;

    private static List<IGunData> _gunsData;
    private static GunStoreController _gunStoreController;

    public Image GunIcon;
    public Text InventoryMoneyLabel;
    public Text MenuMoneyLabel;
    public Text PriceLabel;
    public GameObject[] Guns;
    public Sprite[] GunIcons;

    private GameObject _gunToPreview;

    public static void Equip()
    {

        // Single throws if no gun data or more than one has this key, so each IGunData key must be
        // unique.
        IGunData gun = _gunsData.Single(g => g.Key == _key);
            
        // Acquire and Acquired are different states, and the price checks are opposites, so at
        // most one of the three dialogs opens.
        if (ApplicationController.SafeMoney < gun.Price && gun.State == Enums.GunState.Acquire)
        {
            //Not enought money
            ModalDialogDetails details = new ModalDialogDetails();
            details.Header = "GUN STORE";
            details.Label = "Not enough cash!";
            details.btn1Details = new EventButtonDetails();
            details.btn1Details.Title = "OK";
            details.btn1Details.EventsAction = delegate {

                //Nothing to do just close this window

            };
            ModalDialog.Instance.ShowDialog(details);

        }
        if (gun.State == Enums.GunState.Acquired)
        {
            //Equip current gun
            ModalDialogDetails details = new ModalDialogDetails();
            details.Header = "GUN STORE";
            details.Label = "Gun equipped!";
            details.btn1Details = new EventButtonDetails();
            details.btn1Details.Title = "OK";
            // Nothing is saved until the player presses OK, because only this delegate runs then.
            details.btn1Details.EventsAction = delegate {

                //New gun to level and game
                ApplicationController.SetCurrentGun(gun.Key);

            };
            ModalDialog.Instance.ShowDialog(details);

        }
        else if (ApplicationController.SafeMoney >= gun.Price && gun.State == Enums.GunState.Acquire)
        {
            //Buy and equip gun
            ModalDialogDetails details = new ModalDialogDetails();
            details.Header = "GUN STORE";
            details.Label = "Gun unlocked!";
            details.btn1Details = new EventButtonDetails();
            details.btn1Details.Title = "OK";
            details.btn1Details.EventsAction = delegate {

                //Buy and equip new gun
                ApplicationController.BuyGun(gun);

            };
            ModalDialog.Instance.ShowDialog(details);

        }

    }

    public static void InventoryUpdate()
    {

        _gunStoreController.UpdateInventory();

    }

    public void UpdateInventory()
    {

        InventoryMoneyLabel.text = "$" + ApplicationController.SafeMoney.ToString();
        MenuMoneyLabel.text = "$" + ApplicationController.SafeMoney.ToString();

        string key = ApplicationController.SafeCurrentGun;
        // Sprite names must equal gun keys exactly; if none matches, Single throws.
        GunIcon.sprite = GunIcons.Single(g => g.name == key);

    }

    public void TryEquip()
    {
        Equip();
    }

    /// <summary>
    /// Selects the gun to equip.
    /// </summary>
    /// <param name="key">Key.</param>
    public void SwitchGun(string key)
    {

        _key = key;

        IGunData gun = _gunsData.Single(g => g.Key == _key);
        Sprite icon = GunIcons.Single(g => g.name == _key);
        // The icon is attached to the gun data only when the gun is picked.
        gun.Icon = icon;

        GunIcon.sprite = gun.Icon;

        if(gun.State == Enums.GunState.Acquired)
            PriceLabel.text = "Already Own";
        else
            PriceLabel.text = "$" + gun.Price;

        _gunToPreview = gun.ObjectGame;
        PreviewController.SetPreview(_gunToPreview.transform.position);

    }

	private void InitializeGunData()
	{

		_gunsData = new List<IGunData>(Guns.Length);
		
		for(int i = 0; i < Guns.Length; i++)
        {
            _gunsData.Add(Guns[i].GetComponent<IGunData>());
        }
		
		Guns = null;
		
	}

    #region Unity Event

    // Use this for initialization
    void Awake()
    {

        // Set before UpdateInventory so that the static InventoryUpdate can reach this instance's
        // labels.
        _gunStoreController = this;

        InitializeGunData();
        UpdateInventory();

    }

    void OnDestroy()
    {

        if (_gunStoreController != null)
            _gunStoreController = null;

    }

    #endregion

}
