// Plays the Unity engine's part: builds the scenes, runs frames, turns typed lines into player events.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Keeps the current shop and flight objects in static fields so Main and the tests can build,
/// drive and read the same scene; Shop and Fly each overwrite only the fields they set.
/// </summary>
public static class Scenes {

	public static ShopMenu menu;
	public static Game game;
	public static AeroplaneController plane;
	public static Player player;
	public static MachineGun gun;

	/// <summary>
	/// Searches the menu's Transform children, which is where Shop parents every item; an unknown
	/// id gives null.
	/// </summary>
	public static GameObject Item (string id) => menu.GetComponentsInChildren<ShopItem>().FirstOrDefault(i => i.id == id)?.gameObject;

	static T New<T> () where T : Component, new() => new GameObject().AddComponent<T>();

	public static void Shop (int score) {
		// Saved before the frame at the end of Shop, so the score is already there when that frame
		// wakes and starts the menu.
		PlayerPrefs.SetInt("Score", score);
		menu = New<ShopMenu>();
		menu.lblBalance = New<Text>();
		menu.lblItemName = New<Text>();
		menu.lblDescription = New<Text>();
		menu.lblPrice = New<Text>();
		menu.btnBuy = New<Button>();
		menu.unselectedColor = new Color(1, 1, 1);
		menu.selectedColor = new Color(1, 0.8f, 0);
		foreach (var (id, price) in new[] { ("MachineGun", 0), ("Radar", 0), ("FuelTank", 300) }) {
			ShopItem item = New<ShopItem>();
			item.id = id;
			item.price = price;
			item.gameObject.AddComponent<Image>();
			// Parenting the item to the menu is what lets Item and GetComponentsInChildren find
			// it.
			item.transform.SetParent(menu.transform);
		}
		Engine.Frame();
	}

	public static void Fly () {
		// Clearing the scene list first means objects from the shop or an earlier flight get no
		// more frames and drop out of FindObjectsOfType.
		Engine.NewScene();
		game = New<Game>();
		plane = New<AeroplaneController>();
		plane.gameObject.AddComponent<FuelTank>().plane = plane;
		player = plane.gameObject.AddComponent<Player>();
		player.explosionPrefab = new GameObject();
		player.gameOver = new GameObject();
		gun = New<MachineGun>();
		gun.bulletPref = New<Bullet>();
		// Switched off, so the prefab gets no Update calls and is not counted among bullets in
		// flight; GMAPool hands out active clones of it.
		gun.bulletPref.gameObject.SetActive(false);
		gun.rof = 0.1f;
		gun.unlimitedAmmo = false;
		gun.sound = gun.gameObject.AddComponent<AudioSource>();
		Engine.Frame();
	}

	public static string ShopView () => $"{menu.lblBalance.text} | {menu.lblItemName.text} | {menu.lblDescription.text} | {menu.lblPrice.text} | buy button {menu.btnBuy.gameObject.activeSelf}";

	public static string GunView () => $"ammo {gun.ammo} | bullets in flight {Object.FindObjectsOfType<Bullet>().Length} | gun sound {gun.sound.isPlaying}";

	public static string PlayerView () => $"take-offs {PlayerPrefs.GetInt("TakeOff")} | landings {PlayerPrefs.GetInt("Landing")} | crashes {PlayerPrefs.GetInt("Crash")} | game over {player.gameOver.activeSelf}";

	public static string PauseView () => $"time scale {Time.timeScale} | audio paused {AudioListener.pause}";

	static void Main (string[] args) {
		Shop(int.Parse(args[0]));
		string line = "";
		do {
			// The extra empty entry keeps word[1] valid for one-word lines: "buy" gives buy and an
			// empty string.
			string[] word = line.Split(' ', 2).Append("").ToArray();
			float seconds = 0;
			if (line == "" || line == "buy" || word[0] == "select") {
				// A hidden button takes no clicks.
				if (line == "buy" && menu.btnBuy.gameObject.activeSelf) menu.Buy();
				// Casting to object lets ?? fall back to the typed text when no item has that id,
				// so ElementSelected gets either a GameObject or a string.
				if (word[0] == "select") menu.ElementSelected((object)Item(word[1]) ?? word[1]);
				Console.WriteLine(ShopView());
			} else if (line == "fly") {
				Fly();
				Console.WriteLine($"max fuel {plane.m_MaxFuel} | game over {player.gameOver.activeSelf}");
			} else if (game != null && (line is "fire on" or "fire off" or "switch" || word[0] == "wait" && float.TryParse(word[1], out seconds))) {
				if (word[0] == "fire") gun.Fire(line == "fire on");
				if (line == "switch") gun.Switch();
				// Runs 0.02-second frames until the wait is used up, rounding up: wait 0.05 runs
				// three frames, 0.06 seconds in all. Fire and switch leave seconds at 0, so they
				// run no frame.
				for (; seconds > 0; seconds -= 0.02f) Engine.Frame(0.02f);
				Console.WriteLine(GunView());
			} else if (game != null && line is "pause" or "unpause") {
				if (line == "pause") game.Pause(); else game.Unpause();
				Console.WriteLine(PauseView());
			} else if (game != null && line is "TakeOff" or "Landing" or "Crash") {
				// A crashed plane sends nothing more.
				foreach (Player p in Object.FindObjectsOfType<Player>()) p.gameObject.SendMessage(line);
				Console.WriteLine(PlayerView());
			} else {
				Console.WriteLine("commands: select ID, buy, fly, fire on, fire off, switch, wait SECONDS, pause, unpause, TakeOff, Landing, Crash");
			}
		} while ((line = Console.ReadLine()?.Trim()) != null);
	}
}
