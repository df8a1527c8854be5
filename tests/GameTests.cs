using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's scene, clock and PlayerPrefs are shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

	public GameTests () {
		Engine.NewScene();
		PlayerPrefs.DeleteAll();
	}

	static ShopMenu Shop (int score) {
		PlayerPrefs.SetInt("Score", score);
		ShopMenu menu = new GameObject().AddComponent<ShopMenu>();
		menu.lblBalance = new GameObject().AddComponent<Text>();
		menu.lblItemName = new GameObject().AddComponent<Text>();
		menu.lblDescription = new GameObject().AddComponent<Text>();
		menu.lblPrice = new GameObject().AddComponent<Text>();
		menu.btnBuy = new GameObject().AddComponent<Button>();
		menu.selectedColor = new Color(1, 1, 0);
		foreach (var (id, price) in new[] { ("MachineGun", 0), ("Radar", 0), ("FuelTank", 300) }) {
			ShopItem item = new GameObject().AddComponent<ShopItem>();
			item.id = id;
			item.price = price;
			item.gameObject.AddComponent<Image>();
			item.transform.SetParent(menu.transform);
		}
		Engine.Frame();
		return menu;
	}

	static GameObject Item (ShopMenu menu, string id) => menu.GetComponentsInChildren<ShopItem>().Single(i => i.id == id).gameObject;

	static MachineGun Gun () {
		MachineGun gun = new GameObject().AddComponent<MachineGun>();
		gun.bulletPref = new GameObject().AddComponent<Bullet>();
		gun.bulletPref.gameObject.SetActive(false);
		gun.sound = gun.gameObject.AddComponent<AudioSource>();
		gun.rof = 0.1f;
		return gun;
	}

	[Fact]
	public void ShopOpensWithTheSavedScoreAndTheStandardKitFitted () {
		PlayerPrefs.SetInt("FuelTankBuyed", 1);
		ShopMenu menu = Shop(500);
		Assert.Equal("Score: $500", menu.lblBalance.text);
		Assert.Equal("", menu.lblItemName.text + menu.lblDescription.text + menu.lblPrice.text);
		Assert.False(menu.btnBuy.gameObject.activeSelf);
		Assert.All(new[] { "MachineGunBuyed", "MachineGunEquiped", "RadarBuyed", "RadarEquiped", "FuelTankBuyed" }, key => Assert.Equal(1, PlayerPrefs.GetInt(key)));

		menu.drop = true;
		menu.Init();
		Assert.Equal(0, PlayerPrefs.GetInt("FuelTankBuyed"));
		Assert.Equal(1, PlayerPrefs.GetInt("MachineGunBuyed"));
	}

	[Fact]
	public void ChoosingAnItemShowsItAndWhetherItCanBeBought () {
		ShopMenu menu = Shop(300);
		GameObject tank = Item(menu, "FuelTank"), radar = Item(menu, "Radar");
		menu.ElementSelected(tank);
		Assert.Equal(menu.selectedColor, tank.GetComponent<Image>().color);
		Assert.Equal(new[] { "Fuel tank", "Doubles the fuel the plane carries.", "$300" }, new[] { menu.lblItemName.text, menu.lblDescription.text, menu.lblPrice.text });
		Assert.True(menu.btnBuy.gameObject.activeSelf);

		menu.ElementSelected(radar);
		Assert.Equal(menu.unselectedColor, tank.GetComponent<Image>().color);
		Assert.Equal("Installed", menu.lblPrice.text);
		Assert.False(menu.btnBuy.gameObject.activeSelf);

		menu.ElementSelected("FuelTank");
		Assert.Equal("Radar", menu.lblItemName.text);

		menu.balance = 299;
		menu.ElementSelected(tank);
		Assert.False(menu.btnBuy.gameObject.activeSelf);

		menu.ElementSelected(new GameObject());
		Assert.Equal("", menu.lblItemName.text + menu.lblDescription.text + menu.lblPrice.text);
	}

	[Fact]
	public void BuyingPaysFromTheScoreAndFitsTheItem () {
		ShopMenu menu = Shop(500);
		menu.Buy();
		Assert.Equal(500, PlayerPrefs.GetInt("Score"));

		menu.ElementSelected(Item(menu, "FuelTank"));
		menu.Buy();
		Assert.Equal(200, PlayerPrefs.GetInt("Score"));
		Assert.Equal(1, PlayerPrefs.GetInt("FuelTankBuyed"));
		Assert.Equal(1, PlayerPrefs.GetInt("FuelTankEquiped"));
		Assert.Equal("Score: $200", menu.lblBalance.text);
		Assert.Equal("Installed", menu.lblPrice.text);
	}

	[Fact]
	public void FittedFuelTankDoublesTheCapacity () {
		foreach (int fitted in new[] { 0, 1 }) {
			PlayerPrefs.SetInt("FuelTankEquiped", fitted);
			AeroplaneController plane = new GameObject().AddComponent<AeroplaneController>();
			plane.gameObject.AddComponent<FuelTank>().plane = plane;
			Engine.Frame();
			Assert.Equal(fitted == 1 ? 120f : 60f, plane.m_MaxFuel);
		}
	}

	[Fact]
	public void MachineGunFiresPooledBulletsAlongItsNose () {
		MachineGun gun = Gun();
		gun.ammo = 2;
		gun.unlimitedAmmo = false;
		gun.transform.rotation = new Vector3(0, 90, 0);
		gun.Fire(true);
		Assert.True(gun.sound.isPlaying);

		Engine.Frame(0.1f);
		Bullet first = Object.FindObjectsOfType<Bullet>().Single();
		Assert.Equal(5f, first.transform.position.x, 3);
		Assert.True(first.dir.x > 0.99f);
		Assert.Equal(1, gun.ammo);

		Engine.Frame(0.1f);
		Assert.True(first.transform.position.x > 5);
		Assert.Equal(2, Object.FindObjectsOfType<Bullet>().Length);
		gun.Fire(false);
		Assert.False(gun.sound.isPlaying);

		Engine.Frame(5);
		Assert.Empty(Object.FindObjectsOfType<Bullet>());
		gun.unlimitedAmmo = true;
		gun.Switch();
		Assert.False(gun.sound.isPlaying);
		Engine.Frame(0.1f);
		Assert.Same(first, Object.FindObjectsOfType<Bullet>().Single());
		Assert.Equal(0, gun.ammo);
	}

	[Fact]
	public void PlayerCountsFlightsAndEndsTheGameOnACrash () {
		Player player = new GameObject().AddComponent<Player>();
		player.explosionPrefab = new GameObject();
		player.gameOver = new GameObject();
		player.transform.position = new Vector3(1, 2, 3);
		Engine.Frame();
		Assert.False(player.gameOver.activeSelf);

		player.gameObject.SendMessage("TakeOff");
		player.gameObject.SendMessage("Landing");
		player.gameObject.SendMessage("TakeOff");
		player.gameObject.SendMessage("Crash");
		Assert.Equal(new[] { 2, 1, 1 }, new[] { PlayerPrefs.GetInt("TakeOff"), PlayerPrefs.GetInt("Landing"), PlayerPrefs.GetInt("Crash") });
		Assert.True(player.gameOver.activeSelf);
		Assert.Empty(Object.FindObjectsOfType<Player>());
		Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.position.Equals(new Vector3(1, 2, 3)));
	}

	[Fact]
	public void PauseStopsTimeAndSoundUntilUnpausedOrANewScene () {
		Game game = new GameObject().AddComponent<Game>();
		MachineGun gun = Gun();
		Engine.Frame();
		game.Pause();
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		gun.Fire(true);
		Engine.Frame(1);
		Assert.Empty(Object.FindObjectsOfType<Bullet>());

		game.Unpause();
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);

		game.Pause();
		new GameObject().AddComponent<Game>();
		Engine.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
	}
}
