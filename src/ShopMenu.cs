/*
 * Drives a shop screen. Selecting a child item highlights it and shows its name, its description,
 * and either its price or an installed label. Buy deducts the price from the saved score and marks
 * the item bought and equipped. Ownership and score live in PlayerPrefs, under keys made of an
 * item id plus a suffix.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopMenu : MonoBehaviour {

    private GameObject selectedItem;
    public Color unselectedColor;
    public Color selectedColor;

    public Text lblBalance;
    public Text lblItemName;
    public Text lblDescription;
    public Text lblPrice;
    public Button btnBuy;

    public int balance;

    public bool drop;

	// Use this for initialization
	void Start () {
	
        Init();
	}

    public void Init()
    {

        // When drop is set, clears every child item's bought and equipped flags.
        if(drop)
        {
            ShopItem[] items = GetComponentsInChildren<ShopItem>();
            for (int i = 0; i < items.Length; i++)
            {
                PlayerPrefs.SetInt(items[i].id + "Buyed", 0);
                PlayerPrefs.SetInt(items[i].id + "Equiped", 0);
            }
        }

        lblItemName.text = string.Empty;
        lblDescription.text = string.Empty;
        lblPrice.text = string.Empty;
        btnBuy.gameObject.SetActive(false);

        // The machine gun and radar are marked owned and equipped after the drop reset, so they
        // stay owned even then.
        PlayerPrefs.SetInt("MachineGunBuyed", 1);
        PlayerPrefs.SetInt("MachineGunEquiped", 1);
        PlayerPrefs.SetInt("RadarBuyed", 1);
        PlayerPrefs.SetInt("RadarEquiped", 1);

        balance = PlayerPrefs.GetInt("Score");
        lblBalance.text = Localizer.GetString("Score") + ": $" + balance;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ElementSelected(object data){

        // Anything that is not a GameObject is ignored, including null.
        if (!(data is GameObject))
        {
            return;
        }

        GameObject element = data as GameObject;

        // Restores the previous item's colour before highlighting the new one, so only one item
        // appears selected.
        if (selectedItem != null)
        {

            Image img = selectedItem.GetComponent<Image>();
            if (img != null)
                img.color = unselectedColor;
        }
        
        if (element != null)
        {

            Image img = element.GetComponent<Image>();
            if (img != null)
                img.color = selectedColor;
        }
        


        selectedItem = element;

       
        if (selectedItem != null)
        {

            ShopItem item = selectedItem.GetComponent<ShopItem>();
            if (item != null)
            {

                lblItemName.text = item.itemName;
                lblDescription.text = item.description;

                if (PlayerPrefs.GetInt(item.id + "Buyed", 0)== 1)
                {

                    lblPrice.text = Localizer.GetString("Installed");
                    btnBuy.gameObject.SetActive(false);

                } else {
                    
                    btnBuy.gameObject.SetActive(true);
                    lblPrice.text = "$" + item.price;

                    // The Buy button shows only if the price fits the balance; for example, a
                    // price of 500 with a balance of 300 hides it.
                    if (item.price <= balance)
                    {
                        

                        btnBuy.gameObject.SetActive(true);

                    } else {
                        
                        btnBuy.gameObject.SetActive(false);
                    }
                }
            } else {

                lblItemName.text = string.Empty;
                lblDescription.text = string.Empty;
                lblPrice.text = string.Empty;
                btnBuy.gameObject.SetActive(false);
            }
        }
    }

    public void Buy() {

        if (selectedItem == null){
            return;
        }

        ShopItem item = selectedItem.GetComponent<ShopItem>();
        if (item == null){
            return;
        }
        
		// Rereads the saved score, subtracts the price and stores the result; for example, 1000
		// minus 300 saves 700.
		balance = PlayerPrefs.GetInt("Score");
		balance -= item.price;
		PlayerPrefs.SetInt("Score", balance);
		PlayerPrefs.SetInt(item.id + "Buyed", 1);
		PlayerPrefs.SetInt(item.id + "Equiped", 1);
		lblBalance.text = Localizer.GetString("Score") + ": $" + balance;

		// Reselecting the same item refreshes the panel, which now shows the installed label and
		// hides Buy.
		ElementSelected(selectedItem);
    }

}
