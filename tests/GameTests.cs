/*
 * Runs the game's scripts on the stub engine and checks input, audio, content, screen, field and
 * store behaviour. The scene, prefs, touches and screen size are all static, so the constructor
 * first destroys what the last test left and resets them, and the tests cannot run in parallel.
 * Helpers add objects, send a message to each object in scene order and stand in for touches.
 * Probes record what the input manager hands them.
 */
using System.Collections.Generic;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds a scene as the engine would load one (a 40 x 20 screen whose main camera
/// shows 0.5 world units a pixel), sends Awake then Start, and plays frames through Update.
/// </summary>
public class GameTests {

	/// <summary>
	/// Records each call as text with the world point it got. It takes focus on touch down and
	/// drops it on touch up, so the manager keeps sending it moves and the up even away from its
	/// collider. The returned consume flag is what, in the first test, stops the touch from
	/// reaching later inputs.
	/// </summary>
	private class Probe : InputBase {
		public bool consume;
		public List<string> touches = new List<string>();

		public override bool OnTouchDown(Vector2 point) {
			touches.Add($"down {point.x} {point.y}");
			focus = true;
			InputManager.Instance.SetFocus(this);
			return consume;
		}

		public override bool OnTouchMove(Vector2 point) {
			touches.Add($"move {point.x} {point.y}");
			return consume;
		}

		public override bool OnTouchUp(Vector2 point) {
			touches.Add($"up {point.x} {point.y}");
			focus = false;
			InputManager.Instance.RemoveFocus(this);
			return consume;
		}
	}

	private InputManager input;

	/// <summary>
	/// Every object owns a Transform, so destroying the owner of each one empties the scene. The
	/// prefs are set because AudioController.Init reads them, and a missing key throws in this
	/// PlayerPrefs.
	/// </summary>
	public GameTests() {
		foreach (Transform transform in Object.FindObjectsOfType<Transform>()) {
			Object.Destroy(transform.gameObject);
		}
		PlayerPrefs.SetInt("sounds_enabled", 1);
		PlayerPrefs.SetInt("music_enabled", 1);
		PlayerPrefs.SetFloat("sounds_volume", 1);
		PlayerPrefs.SetFloat("music_volume", 1);
		Input.touches = new Touch[0];
		Screen.width = 40;
		Screen.height = 20;

		Add<Camera>("Main Camera").gameObject.tag = "MainCamera";
		input = Add<InputManager>("Input");
		// Mask 1 selects layer 0, which every new object has, so every Touchable's collider can be
		// hit.
		input.touchInputMask = 1;
		Add<FieldAssistant>("Field").width = 3;
		Add<GameController>("Game");
	}

	private static T Add<T>(string name) where T : Component, new() {
		return new GameObject(name).AddComponent<T>();
	}

	private static void Send(string message) {
		foreach (Transform transform in Object.FindObjectsOfType<Transform>()) {
			transform.gameObject.SendMessage(message);
		}
	}

	/// <summary>
	/// Every object gets Awake before any gets Start, so static main fields such as
	/// FieldAssistant.main are set before GameController's Start builds the field with them.
	/// </summary>
	private static void Begin() {
		Send("Awake");
		Send("Start");
	}

	/// <summary>
	/// The touch array is replaced rather than added to, so each frame carries exactly one touch.
	/// </summary>
	private static void Frame(TouchPhase phase, float x, float y) {
		Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, y) } };
		Send("Update");
	}

	/// <summary>
	/// The collider is 1 x 1 around (x, y), so a touch hits it only within 0.5 world units on each
	/// axis, which is one pixel at this camera.
	/// </summary>
	private static Probe Touchable(float x, float y) {
		Probe probe = Add<Probe>("Touchable");
		probe.gameObject.AddComponent<Collider2D>();
		probe.transform.position = new Vector3(x, y);
		return probe;
	}

	[Fact]
	public void TouchReachesInputsUnderItUntilOneConsumesItAndNotWhileLocked() {
		// The three probes share one spot and are hit in scene order: first, then consumer, which
		// stops the touch before last.
		Probe first = Touchable(2, 1);
		Probe consumer = Touchable(2, 1);
		consumer.consume = true;
		Probe last = Touchable(2, 1);
		Begin();

		input.LockListener(true);
		// Pixel (24, 12) maps to world ((24 - 20) * 0.5, (12 - 10) * 0.5) = (2, 1), inside all
		// three colliders.
		Frame(TouchPhase.Began, 24, 12);
		Assert.Empty(first.touches);

		input.LockListener(false);
		Frame(TouchPhase.Began, 24, 12);
		Assert.Equal(new[] { "down 2 1" }, first.touches);
		Assert.Equal(new[] { "down 2 1" }, consumer.touches);
		Assert.Empty(last.touches);
	}

	[Fact]
	public void FocusedInputFollowsTheTouchAndPositionsAreInWorldUnits() {
		Probe probe = Touchable(2, 1);
		Begin();

		Frame(TouchPhase.Began, 24, 12);
		Assert.Equal(new Vector2(2, 1), input.GetTouchPosition());
		Assert.Equal(Vector2.zero, input.GetDeltaPosition());

		// Pixel (30, 16) maps to (5, 3), and the delta is (5 - 2, 3 - 1) = (3, 2).
		Frame(TouchPhase.Moved, 30, 16);
		Assert.Equal(new Vector2(5, 3), input.GetTouchPosition());
		Assert.Equal(new Vector2(3, 2), input.GetDeltaPosition());

		Frame(TouchPhase.Ended, 30, 16);
		// The move and the up land at (5, 3), outside the probe's collider, and they still reach
		// it because it holds focus.
		Assert.Equal(new[] { "down 2 1", "move 5 3", "up 5 3" }, probe.touches);
		Assert.False(input.HasFocusedObjects());
	}

	[Fact]
	public void AudioSettingsApplyToRegisteredSourcesAreSavedAndRestoredByInit() {
		// These are set before Begin so that AudioController.Init, run from GameController's
		// Start, reads them.
		PlayerPrefs.SetInt("music_enabled", 0);
		PlayerPrefs.SetFloat("sounds_volume", 0.75f);
		Begin();
		AudioSource stream = Add<AudioSource>("Stream");
		AudioSource music = Add<AudioSource>("Music");
		AudioController.PlayStream(stream);
		AudioController.PlayMusic(music);
		Assert.Equal(0.75f, stream.volume);
		// Music is disabled, so its source gets 0 whatever volume is stored.
		Assert.Equal(0f, music.volume);

		// While music is off, the new volume is only kept; enabling music then applies it.
		AudioController.SetMusicVolume(0.5f);
		Assert.Equal(0f, music.volume);
		AudioController.EnableMusic(true);
		Assert.Equal(0.5f, music.volume);
		AudioController.EnableSounds(false);
		Assert.Equal(0f, stream.volume);

		Assert.Equal(0, PlayerPrefs.GetInt("sounds_enabled"));
		Assert.Equal(1, PlayerPrefs.GetInt("music_enabled"));
		Assert.Equal(0.75f, PlayerPrefs.GetFloat("sounds_volume"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("music_volume"));
	}

	[Fact]
	public void AudioPlaysPausesResumesOnlyEnabledChannelsAndStops() {
		Begin();
		AudioClip clip = new AudioClip();
		AudioSource stream = Add<AudioSource>("Stream");
		AudioSource music = Add<AudioSource>("Music");
		AudioController.PlayStream(stream, clip);
		AudioController.PlayMusic(music);
		Assert.True(stream.isPlaying && music.isPlaying && music.loop);
		Assert.Same(clip, stream.clip);

		AudioController.EnableSounds(false);
		// With sounds disabled, resuming restarts only the music.
		AudioController.Pause(true);
		Assert.False(stream.isPlaying || music.isPlaying);
		AudioController.Pause(false);
		Assert.False(stream.isPlaying);
		Assert.True(music.isPlaying);

		AudioController.PlaySound(clip);
		Assert.DoesNotContain(Object.FindObjectsOfType<AudioSource>(), source => source.name == "One shot audio");
		AudioController.EnableSounds(true);
		AudioController.PlaySound(clip);
		AudioSource shot = Object.FindObjectsOfType<AudioSource>().Single(source => source.name == "One shot audio");
		Assert.True(shot.isPlaying);
		Assert.Same(clip, shot.clip);

		// The stream is played again and then ends by itself, so resuming leaves it stopped.
		AudioController.PlayStream(stream);
		stream.isPlaying = false;	// the clip ends
		AudioController.Pause(true);
		AudioController.Pause(false);
		Assert.False(stream.isPlaying);
		Assert.True(music.isPlaying);

		// Once stopped, neither source is resumed.
		AudioController.StopStream(stream);
		AudioController.StopMusic(music);
		AudioController.Pause(false);
		Assert.False(stream.isPlaying || music.isPlaying);
	}

	[Fact]
	public void ContentAssistantClonesTheNamedPrefabInPlace() {
		GameObject prefab = new GameObject("Berry");
		prefab.AddComponent<Collider2D>().size = new Vector2(2, 3);
		ContentAssistant content = Add<ContentAssistant>("Content");
		content.cItems = new List<ContentAssistant.ContentAssistantItem> {
			new ContentAssistant.ContentAssistantItem { item = prefab, category = "chips" }
		};
		Begin();

		// The clone is a new object whose collider size was copied from the prefab by the stub's
		// MemberwiseClone.
		Collider2D collider = content.GetItem<Collider2D>("Berry");
		Assert.NotSame(prefab, collider.gameObject);
		Assert.Equal(new Vector2(2, 3), collider.size);

		Quaternion rotation = new Quaternion { z = 1 };
		GameObject placed = content.GetItem("Berry", new Vector3(1, 2), rotation);
		Assert.Equal(new Vector3(1, 2), placed.transform.position);
		Assert.Equal(rotation, placed.transform.rotation);
		// The prefab keeps its position, so placing the clone moved a separate transform.
		Assert.Equal(new Vector3(0, 0), prefab.transform.position);

		Assert.Throws<KeyNotFoundException>(() => content.GetItem("Plum"));
	}

	[Fact]
	public void GetScreenMeasuresWithTheGuiCameraElseTheMainCamera() {
		// The main camera sits at the origin with size 5 on a 40 x 20 screen, which gives 0.5
		// world units a pixel and edges at ±10 and ±5.
		Assert.Equal(-10f, GetScreen.left);
		Assert.Equal(10f, GetScreen.right);
		Assert.Equal(-5f, GetScreen.bottom);
		Assert.Equal(5f, GetScreen.top);

		Camera gui = Add<Camera>("GUI Camera");
		gui.transform.position = new Vector3(100, 0);
		gui.orthographicSize = 10;
		// The GUI camera shows 2 * 10 / 20 = 1 unit a pixel, so left is 100 - 20 = 80 and the
		// screen spans 40 x 20 units. Its centre maps back to pixel (20, 10).
		Assert.Equal(80f, GetScreen.left);
		Assert.Equal(40f, GetScreen.width);
		Assert.Equal(20f, GetScreen.height);
		Assert.Equal(new Vector2(20, 10), GetScreen.WorldToScreenPoint(new Vector3(100, 0)));
	}

	private static Slot SlotAt(int x, int y) {
		Slot slot = Add<Slot>("Slot");
		slot.x = x;
		slot.y = y;
		return slot;
	}

	private static Wall WallAt(int x, int y, bool h) {
		Wall wall = Add<Wall>("Wall");
		wall.x = x;
		wall.y = y;
		wall.h = h;
		return wall;
	}

	[Fact]
	public void WallsRegisterOnBothSlotsFacingEachOtherOrAreDestroyed() {
		Slot corner = SlotAt(0, 0);
		Slot above = SlotAt(0, 1);
		Slot right = SlotAt(1, 0);
		// The horizontal wall at (0, 0) lies between (0, 0) and (0, 1), and the vertical one
		// between (0, 0) and (1, 0). The wall at (1, 0) has no slot (1, 1) above it.
		Wall horizontal = WallAt(0, 0, true);
		Wall vertical = WallAt(0, 0, false);
		Wall beside = WallAt(1, 0, true);
		Begin();

		// Each wall adds the side that faces its neighbour to both slots, in scene order. The wall
		// without a neighbour is destroyed, so it converts to false.
		Assert.Equal(new[] { Side.Top, Side.Right }, corner.walls);
		Assert.Equal(new[] { Side.Bottom }, above.walls);
		Assert.Equal(new[] { Side.Left }, right.walls);
		Assert.True(horizontal && vertical);
		Assert.False(beside);
	}

	[Fact]
	public void StoreReceivesTheEconomyAfterStart() {
		BerryStoreAssistant store = Add<BerryStoreAssistant>("Store");
		store.items = new List<BerryStoreAssistant.StoreItem> {
			new BerryStoreAssistant.StoreItem { id = "bomb", name = "Bomb", price = 10 }
		};
		store.itemPacks = new List<BerryStoreAssistant.StoreItemPack> {
			new BerryStoreAssistant.StoreItemPack { id = "bomb_pack", itemId = "bomb", count = 5, price = 40 }
		};
		store.currencyPacks = new List<BerryStoreAssistant.StoreCurrencyPack> {
			new BerryStoreAssistant.StoreCurrencyPack { id = "seeds_100", count = 100, price = 0.99 }
		};
		Begin();

		// The version and the single seed currency come from BerryStoreAssets. Goods list the
		// single items before the packs.
		Assert.Equal(3, StoreInfo.Version);
		Assert.Equal("seed", StoreInfo.Currencies.Single().ItemId);
		Assert.Equal(new[] { "bomb", "bomb_pack" }, StoreInfo.Goods.Select(good => good.ItemId));
		Assert.Equal(5, ((SingleUsePackVG)StoreInfo.Goods[1]).GoodAmount);
		Assert.Equal(100, StoreInfo.CurrencyPacks.Single().CurrencyAmount);
	}
}
