using UnityEngine;

public class ShopItem : MonoBehaviour {

    public string itemName;
    public string description;
    public int price;
    public string id;
	// Use this for initialization
	void Awake () {
	
        // Keys are id plus a suffix, e.g. id "Radar" looks up "RadarName" and "RadarDesc".
        itemName = Localizer.GetString(id + "Name");
        description = Localizer.GetString(id + "Desc");
	}
	
    void Start() {


    }

	// Update is called once per frame
	void Update () {
	
	}

    public void Buy() {
       

       

    }

}
