// Plays the engine's part: builds a small scene in code, as a scene file would, sends Awake and
// Start, then plays frames of touches through Update and prints what the game's scripts answer.
using System;
using System.Collections.Generic;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Object = UnityEngine.Object;

// A 640 x 960 screen; the main camera shows 1/64 world units a pixel, the GUI camera 1/32.
Screen.width = 640;
// Orthographic size is half the view height: 2 × 7.5 = 15 world units over 960 pixels gives 64
// pixels a unit, and 2 × 15 = 30 units gives 32 for the GUI camera.
Screen.height = 960;
GameObject mainCamera = new GameObject("Main Camera");
mainCamera.tag = "MainCamera";
mainCamera.AddComponent<Camera>().orthographicSize = 7.5f;
new GameObject("GUI Camera").AddComponent<Camera>().orthographicSize = 15;

new GameObject("Input").AddComponent<InputManager>().touchInputMask = 1;

// The engine keeps prefabs out of the scene; this one waits off screen.
GameObject prefab = new GameObject("Berry");
prefab.transform.position = new Vector3(0, -100);
prefab.AddComponent<Collider2D>();
prefab.AddComponent<TouchPrinter>();
ContentAssistant content = new GameObject("Content").AddComponent<ContentAssistant>();
content.cItems = new List<ContentAssistant.ContentAssistantItem> {
	new ContentAssistant.ContentAssistantItem { item = prefab, category = "chips" }
};

// A 3 x 2 field with the cell (2, 1) left empty; the horizontal wall at (2, 0) stands beside it.
FieldAssistant field = new GameObject("Field").AddComponent<FieldAssistant>();
field.width = 3;
field.height = 2;
// Five slots fill the 3 x 2 grid row by row, x = i % 3 and y = i / 3; i = 4 gives (1, 1), so the
// sixth cell (2, 1) gets no slot.
for (int i = 0; i < 5; i++) {
	Slot slot = new GameObject("Slot").AddComponent<Slot>();
	slot.x = i % 3;
	slot.y = i / 3;
}
Wall vertical = new GameObject("Wall").AddComponent<Wall>();
vertical.x = 0;
vertical.y = 0;
// h marks the wall horizontal; its cell (2, 0) has the empty cell (2, 1) directly above it.
Wall beside = new GameObject("Wall").AddComponent<Wall>();
beside.h = true;
beside.x = 2;
beside.y = 0;

BerryStoreAssistant store = new GameObject("Store").AddComponent<BerryStoreAssistant>();
store.items = new List<BerryStoreAssistant.StoreItem> {
	new BerryStoreAssistant.StoreItem { id = "bomb", name = "Bomb", price = 10 }
};
store.itemPacks = new List<BerryStoreAssistant.StoreItemPack> {
	new BerryStoreAssistant.StoreItemPack { id = "bomb_pack", name = "Bomb pack", itemId = "bomb", count = 5, price = 40 }
};
store.currencyPacks = new List<BerryStoreAssistant.StoreCurrencyPack> {
	new BerryStoreAssistant.StoreCurrencyPack { id = "seeds_100", name = "100 seeds", count = 100, price = 0.99 }
};

new GameObject("Game").AddComponent<GameController>();

// Awake goes to every object before any Start, so the static main fields are set before
// GameController.Start reaches FieldAssistant.main and BerryStoreAssistant.Start runs
// SoomlaStore.Initialize.
Send("Awake");
Send("Start");

GameObject berry = content.GetItem("Berry", new Vector3(1, 2));
Console.WriteLine($"ContentAssistant: spawned {berry.name} at {Show(berry.transform.position)}");
// With the main camera at the origin, pixel (384, 608) is (64, 128) pixels from the screen centre
// (320, 480), so it is world point (1, 2), where the berry was spawned.
Frame(TouchPhase.Began, 384, 608);
// (448, 672) is world point (2, 3), one unit further on each axis.
Frame(TouchPhase.Moved, 448, 672);
Console.WriteLine($"InputManager: touch at {Show(InputManager.Instance.GetTouchPosition())}, moved by {Show(InputManager.Instance.GetDeltaPosition())}");
// Ending the touch reaches OnTouchUp, which gives the focus back.
Frame(TouchPhase.Ended, 448, 672);

Console.WriteLine($"GetScreen: left {GetScreen.left}, right {GetScreen.right}, bottom {GetScreen.bottom}, top {GetScreen.top}, width {GetScreen.width}, height {GetScreen.height}");

Console.WriteLine("FieldAssistant: walls " + string.Join("; ", Object.FindObjectsOfType<Slot>().Where(slot => slot.walls.Count > 0)
	.Select(slot => $"({slot.x}, {slot.y}) {string.Join(" ", slot.walls)}")) + $"; wall beside the empty cell kept: {(bool)beside}");

AudioSource music = new GameObject("Music").AddComponent<AudioSource>();
AudioSource stream = new GameObject("Stream").AddComponent<AudioSource>();
AudioController.PlayMusic(music, new AudioClip { name = "theme" });
AudioController.PlayStream(stream, new AudioClip { name = "rain" }, true);
AudioController.SetMusicVolume(0.5f);
// Each string captures the sources at that step, because the calls that follow change the same two
// sources.
string playing = $"music {music.clip.name} at {music.volume}, stream {stream.clip.name} at {stream.volume}";
AudioController.EnableSounds(false);
string muted = $"sounds off, stream at {stream.volume}";
AudioController.Pause(true);
string paused = $"paused, music playing {music.isPlaying}";
AudioController.Pause(false);
string resumed = $"resumed, music playing {music.isPlaying}, stream playing {stream.isPlaying}";
AudioController.EnableSounds(true);
AudioController.PlaySound(new AudioClip { name = "pop" });
// Single throws unless exactly one source in the scene has this name.
AudioSource shot = Object.FindObjectsOfType<AudioSource>().Single(source => source.name == "One shot audio");
Console.WriteLine($"AudioController: {playing}; {muted}; {paused}; {resumed}; one shot {shot.clip.name} playing {shot.isPlaying}");

// StoreInfo is filled by SoomlaStore.Initialize in the store's Start; the cast holds for packs
// that StoreCurrencyPack.Complete builds, which price them through the market.
Console.WriteLine("Store: goods " + string.Join(", ", StoreInfo.Goods.Select(good => good.ItemId))
	+ "; currency packs " + string.Join(", ", StoreInfo.CurrencyPacks.Select(pack => $"{pack.ItemId} ({pack.CurrencyAmount} {pack.CurrencyItemId} for {((PurchaseWithMarket)pack.PurchaseType).Price})")));

// Only sends the message, so GameController.Release runs while every object stays in the scene.
Send("OnDestroy");

// Every GameObject has exactly one Transform, so each object gets the message once, and
// SendMessage runs it on all of that object's components.
static void Send(string message) {
	foreach (Transform transform in Object.FindObjectsOfType<Transform>()) {
		transform.gameObject.SendMessage(message);
	}
}

static void Frame(TouchPhase phase, float x, float y) {
	// Replaces all touches with one, so each frame sees only this touch in this phase.
	Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, y) } };
	Send("Update");
}

static string Show(Vector3 point) {
	// Drops z, which the printed points never use.
	return $"({point.x}, {point.y})";
}

/// <summary>
/// A touchable object of the game: it takes the focus on touch down, so that it follows the touch
/// until it ends, and prints each touch it gets.
/// </summary>
class TouchPrinter : InputBase {

	public override bool OnTouchDown(Vector2 point) {
		Console.WriteLine($"{name}: down at ({point.x}, {point.y})");
		// Taking the focus makes later moves and the end of the touch come back to this object.
		focus = true;
		InputManager.Instance.SetFocus(this);
		return true;
	}

	public override bool OnTouchMove(Vector2 point) {
		Console.WriteLine($"{name}: move at ({point.x}, {point.y})");
		return true;
	}

	public override bool OnTouchUp(Vector2 point) {
		Console.WriteLine($"{name}: up at ({point.x}, {point.y})");
		focus = false;
		// Clears the focus so the next touch down is looked up afresh.
		InputManager.Instance.RemoveFocus(this);
		return true;
	}

}
