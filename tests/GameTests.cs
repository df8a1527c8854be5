/*
 * Builds the shop and flight scenes through the Scenes helpers, advances them with Engine.Frame,
 * and checks the results through PlayerPrefs keys, the view strings and component fields. Each
 * test builds the scene it needs, and the constructor first empties PlayerPrefs, so saved scores
 * and fitted items never carry over from one test to the next.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

// The stand-in's statics are shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before every test.
	/// </summary>
	public GameTests () => PlayerPrefs.DeleteAll();

	[Fact]
	public void ShopOpensWithTheSavedScoreAndTheStandardKitFitted () {
		PlayerPrefs.SetInt("FuelTankBuyed", 1);
		Shop(500);
		// Only the balance label is filled, and the buy button stays hidden while nothing is
		// selected.
		Assert.Equal("Score: $500 |  |  |  | buy button False", ShopView());
		Assert.Equal(1, PlayerPrefs.GetInt("RadarEquiped"));
		Assert.Equal(1, PlayerPrefs.GetInt("FuelTankBuyed"));

		// With drop set, a second Init clears FuelTankBuyed but leaves the machine gun fitted.
		menu.drop = true;
		menu.Init();
		Assert.Equal(0, PlayerPrefs.GetInt("FuelTankBuyed"));
		Assert.Equal(1, PlayerPrefs.GetInt("MachineGunEquiped"));
	}

	[Fact]
	public void ChoosingAnItemShowsItAndWhetherItCanBeBought () {
		Shop(300);
		GameObject tank = Item("FuelTank");
		menu.ElementSelected(tank);
		Assert.Equal(menu.selectedColor, tank.GetComponent<Image>().color);
		Assert.Equal("Score: $300 | Fuel tank | Doubles the fuel. | $300 | buy button True", ShopView());

		menu.ElementSelected(Item("Radar"));
		// Choosing another item returns the tank's Image to unselectedColor.
		Assert.Equal(menu.unselectedColor, tank.GetComponent<Image>().color);
		Assert.EndsWith("| Radar | Shows other planes. | Installed | buy button False", ShopView());

		// A string rather than a shop item's GameObject leaves the Radar selection showing.
		menu.ElementSelected("FuelTank");
		Assert.Contains("Radar", ShopView());

		// At 299 the player is one short of the 300 price, so the price still shows but the button
		// stays hidden.
		menu.balance = 299;
		menu.ElementSelected(tank);
		Assert.EndsWith("$300 | buy button False", ShopView());

		// An object that is not a shop item blanks the three labels.
		menu.ElementSelected(new GameObject());
		Assert.EndsWith("|  |  |  | buy button False", ShopView());
	}

	[Fact]
	public void BuyingPaysFromTheScoreAndFitsTheItem () {
		Shop(500);
		menu.Buy();
		Assert.Equal(500, PlayerPrefs.GetInt("Score"));

		menu.ElementSelected(Item("FuelTank"));
		menu.Buy();
		// 500 minus the 300 price leaves 200 saved under Score.
		Assert.Equal(200, PlayerPrefs.GetInt("Score"));
		Assert.Equal(1, PlayerPrefs.GetInt("FuelTankEquiped"));
		Assert.Equal("Score: $200 | Fuel tank | Doubles the fuel. | Installed | buy button False", ShopView());
	}

	[Fact]
	public void FittedFuelTankDoublesTheCapacity () {
		Fly();
		Assert.Equal(60f, plane.m_MaxFuel);
		PlayerPrefs.SetInt("FuelTankEquiped", 1);
		Fly();
		Assert.Equal(120f, plane.m_MaxFuel);
	}

	[Fact]
	public void MachineGunFiresPooledBulletsAlongItsNose () {
		Fly();
		gun.ammo = 2;
		// A y rotation of 90 degrees gives forward = (sin 90 · cos 0, -sin 0, cos 90 · cos 0),
		// about (1, 0, 0), so bullets travel along +x.
		gun.transform.rotation = new Vector3(0, 90, 0);
		gun.Fire(true);
		Engine.Frame(0.1f);
		Assert.Equal("ammo 1 | bullets in flight 1 | gun sound True", GunView());
		Bullet first = Object.FindObjectsOfType<Bullet>().Single();
		Assert.Equal(5f, first.transform.position.x, 3);
		Assert.True(first.dir.x > 0.99f);

		Engine.Frame(0.1f);
		Assert.True(first.transform.position.x > 5);
		Engine.Frame(0.1f);
		gun.Fire(false);
		Assert.Equal("ammo 0 | bullets in flight 2 | gun sound False", GunView());

		// A 5-second frame pushes each bullet's timer past its 2-second lifeTime, so both switch
		// off in their own Update.
		Engine.Frame(5);
		gun.unlimitedAmmo = true;
		gun.Switch();
		Assert.Equal("ammo 0 | bullets in flight 0 | gun sound False", GunView());
		Engine.Frame(0.1f);
		// The next shot reuses the first pooled bullet, since GMAPool hands out the first inactive
		// instance in its list.
		Assert.Same(first, Object.FindObjectsOfType<Bullet>().Single());
		Assert.Equal(0, gun.ammo);
	}

	[Fact]
	public void PlayerCountsFlightsAndEndsTheGameOnACrash () {
		Fly();
		Assert.False(player.gameOver.activeSelf);
		player.transform.position = new Vector3(1, 2, 3);
		player.gameObject.SendMessage("TakeOff");
		player.gameObject.SendMessage("Landing");
		player.gameObject.SendMessage("Crash");
		Assert.Equal("take-offs 1 | landings 1 | crashes 1 | game over True", PlayerView());
		Assert.Empty(Object.FindObjectsOfType<Player>());
		// After the crash no active Player remains, but some active object sits at the crash
		// position.
		Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.position.Equals(new Vector3(1, 2, 3)));
	}

	[Fact]
	public void PauseStopsTimeAndSoundUntilUnpausedOrANewScene () {
		Fly();
		game.Pause();
		Assert.Equal("time scale 0 | audio paused True", PauseView());
		gun.Fire(true);
		// At time scale 0 the frame's deltaTime is 0, so no bullet appears.
		Engine.Frame(1);
		Assert.Empty(Object.FindObjectsOfType<Bullet>());

		game.Unpause();
		Assert.Equal("time scale 1 | audio paused False", PauseView());
		game.Pause();
		Fly();
		Assert.Equal("time scale 1 | audio paused False", PauseView());
	}
}
