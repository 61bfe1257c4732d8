// The host's part: builds the game's scenes in code, with the scripts of src/ and the field values that
// the editor gives them. Art is a blank placeholder; clips and prefabs are plain objects.
using System.Linq;
using UnityEngine;

/// <summary>
/// Layer indices; masks take one bit per layer, so 1 &lt;&lt; Ground is 256 and matches only
/// objects on layer 8.
/// </summary>
public static class Scenes {
	public const int Gibs = 1, Ground = 8, Player = 9, Enemies = 10;

	/// <summary>The heads that the player wears in Level00 (HeadSkull, HeadButt, HeadSpike, HeadWing).</summary>
	public static string[] heads = new string[0];

	/// <summary>
	/// Engine.Load calls this with the level's name after destroying the previous scene; a name
	/// other than these three leaves the scene empty.
	/// </summary>
	public static void Build(string scene) {
		if (scene == "Level00") {
			BuildLevel();
		} else if (scene == "MainMenu") {
			MainMenu menu = new GameObject("MainMenu").AddComponent<MainMenu>();
			menu.menuItems = Items("Start", "Quit");
			menu.fadeIn = Fade("FadeIn");
			menu.fadeOut = Fade("FadeOut");
			menu.selectPressClip = new AudioClip("select", 0.3f);
		} else if (scene == "Intro") {
			MenuSystem menu = new GameObject("Intro").AddComponent<MenuSystem>();
			menu.MenuAction = new[] { "Hardcore", "Hard", "Normal", "Easy", "Quit" };
			menu.menuItems = Items(menu.MenuAction);
			menu.fadeIn = Fade("FadeIn");
			menu.fadeOut = Fade("FadeOut");
			menu.selectPressClip = new AudioClip("select", 0.3f);
		}
	}

	/// <summary>
	/// Each label becomes a text object one unit below the previous one: Start sits at y 0 and Quit
	/// at y -1.
	/// </summary>
	static GameObject[] Items(params string[] labels) {
		return labels.Select((label, i) => {
			GameObject item = Make(label, 0, -i);
			item.AddComponent<Renderer>();
			item.AddComponent<TextMesh>().text = label;
			return item;
		}).ToArray();
	}

	/// <summary>
	/// Engine.Prefab takes the object out of the scene's list, so it gets no frame calls or physics
	/// and shows only through copies made by Instantiate.
	/// </summary>
	static GameObject Fade(string name) {
		GameObject fade = Make(name, 0, 0);
		fade.AddComponent<Renderer>();
		return Engine.Prefab(fade);
	}

	/// <summary>
	/// The position is set after the parent, so x and y are relative to the parent and scaled by
	/// its scale: Count at (0, 0) under Eyeball (0, 4) under MainCamera (0, 5) ends at world (0,
	/// 9).
	/// </summary>
	static GameObject Make(string name, float x, float y, GameObject parent = null, int layer = 0, string tag = "Untagged") {
		GameObject g = new GameObject(name) { layer = layer, tag = tag };
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	/// <summary>
	/// Sizes are in the object's own units and are multiplied by its scale; trigger boxes are never
	/// pushed out of walls.
	/// </summary>
	static BoxCollider2D Box(GameObject g, float width, float height, bool trigger = false) {
		BoxCollider2D box = g.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return box;
	}

	static GameObject Body(GameObject g, float size, float gravityScale) {
		Box(g, size, size);
		g.AddComponent<Rigidbody2D>().gravityScale = gravityScale;
		g.AddComponent<Renderer>();
		return g;
	}

	static GameObject Enemy(string name, float x, float y, GameObject parent = null) {
		return Make(name, x, y, parent, Enemies, "Enemy");
	}

	static void BuildLevel() {
		Make("UserData", 0, 0).AddComponent<UserData>();
		GameObject camera = Make("MainCamera", 0, 5);
		camera.AddComponent<GameOverRestart>().fadeOut = Fade("FadeOut");
		GameObject count = Make("Count", 0, 0, Make("Eyeball", 0, 4, camera));
		count.AddComponent<TextMesh>().text = "0";
		count.AddComponent<ItemCountDisplay>();
		Make("SpawnPoint", 0, 0.5f);

		// The ground's top is y = 0, from x = -20 to 60; a tall wall on each side, two low walls round the walker.
		Box(Make("Ground", 20, -0.5f, null, Ground), 80, 1);
		Box(Make("WallLeft", -12.5f, 10, null, Ground), 1, 20);
		Box(Make("WallRight", 52.5f, 5, null, Ground), 1, 10);
		// WallA spans x 14 to 15 and WallB x 21 to 22, both 1 high, leaving 6 units of floor for
		// the 1-wide walker at x 18.
		Box(Make("WallA", 14.5f, 0.5f, null, Ground), 1, 1);
		Box(Make("WallB", 21.5f, 0.5f, null, Ground), 1, 1);

		GameObject gib = Engine.Prefab(Body(Make("Gib", 0, 0, null, Gibs), 0.2f, 1));
		GameObject eyeGib = Engine.Prefab(Body(Make("EyeGib", 0, 0, null, Gibs), 0.3f, 1));

		// At y 0.5 the 1-high box has its bottom on the ground's top, so the player starts
		// standing.
		GameObject player = Make("Player", 0, 0.5f, null, Player);
		Box(player, 0.8f, 1);
		player.AddComponent<Rigidbody2D>().gravityScale = 5;
		player.AddComponent<Animator>();
		PlayerController controller = player.AddComponent<PlayerController>();
		controller.facingRight = true;
		// Each check pair marks opposite corners of a small area: at the start the ground pair
		// spans world y 0.05 to -0.1, straddling the ground's top, and the wall pair reaches 0.45
		// to 0.55 from the centre, just past the box's half width of 0.4.
		controller.groundCheckTop = Make("GroundCheckTop", -0.35f, -0.45f, player).transform;
		controller.groundCheckBottom = Make("GroundCheckBottom", 0.35f, -0.6f, player).transform;
		controller.wallCheckTop = Make("WallCheckTop", 0.45f, 0.4f, player).transform;
		controller.wallCheckBottom = Make("WallCheckBottom", 0.55f, -0.4f, player).transform;
		controller.whatIsGround = 1 << Ground;
		controller.whatIsEnemy = 1 << Enemies;
		controller.gibs = new[] { gib };
		controller.randomGibs = new[] { eyeGib };
		controller.fartGib = Engine.Prefab(Make("FartGib", 0, 0));
		controller.hitSomethingClip = new AudioClip("hit", 0.2f);
		controller.fartClip = new AudioClip("fart", 0.5f);
		GameObject dieSound = Engine.Prefab(Make("DieSound", 0, 0));
		dieSound.AddComponent<AudioSource>().clip = new AudioClip("die", 1f);
		controller.dieSoundObject = dieSound;

		GameObject socket = Make("HeadSocket", 0, 0.7f, player, Player);
		socket.AddComponent<SmoothChildMovement>();
		// A name that matches none of the three cases still makes a head object, but with no
		// script.
		foreach (string name in heads) {
			GameObject head = Make(name, 0, 0, socket, Player);
			if (name == "HeadSpike") {
				Box(head, 0.8f, 0.6f, true);
				head.AddComponent<SpikeHead>().gibs = new[] { gib };
			} else if (name == "HeadWing") {
				head.AddComponent<Animator>();
				head.AddComponent<WingHead>();
			} else if (name == "HeadSkull") {
				head.AddComponent<SkullHead>();
			}
		}

		// Left of the spawn point: a skull head to find, the crates of which one stays, a chance bonus.
		Make("HeadSkull", 0, 0, Make("SkullHolder", -5, 1)).AddComponent<SkullHead>();
		OneOfTheseObjects crates = Make("Crates", -8, 0.5f).AddComponent<OneOfTheseObjects>();
		// Crate i sits at local x i - 1, so the three stand at world x -9, -8 and -7.
		crates.ObjectList = new[] { "CrateA", "CrateB", "CrateC" }.Select((name, i) => Make(name, i - 1, 0, crates.gameObject)).ToArray();
		Make("Bonus", -3, 1).AddComponent<ProbabilityObject>().probability = 0.5f;
		Make("Background", 0, 0).AddComponent<SortingLayer>();
		Make("Music", 0, 0).AddComponent<MusicManager>().sounds = new[] { new AudioClip("tune1", 60), new AudioClip("tune2", 60) };

		// Right of it: spikes, the walker, two spitters and the tonguey.
		GameObject spikes = Enemy("Spikes", 8, 0.5f);
		Box(spikes, 2, 1, true);
		spikes.AddComponent<Spikes>();

		GameObject walkerObject = Enemy("Walker", 18, 0.5f);
		Box(walkerObject, 1, 1);
		Walker walker = walkerObject.AddComponent<Walker>();
		walker.wallCheckTop = Make("WallCheckTop", 0.5f, 0.3f, walkerObject).transform;
		walker.wallCheckBottom = Make("WallCheckBottom", 0.7f, -0.3f, walkerObject).transform;
		walker.whatIsWall = 1 << Ground;

		// Instantiate gives each copy its own Material with this colour, so the copies don't share
		// it.
		GameObject gas = Engine.Prefab(Body(Enemy("PoisonGas", 0, 0), 0.4f, 1));
		gas.renderer.material.color = new Color(0.3f, 0.8f, 0.3f);
		gas.AddComponent<PoisonGasBullet>();
		Spitter("GasSpitter", 30, gas, 2, 0, new Vector2(-2, 6));

		GameObject rock = Engine.Prefab(Body(Enemy("Rock", 0, 0), 0.3f, 1));
		rock.AddComponent<Projectile>().gibs = new[] { gib };
		Spitter("RockSpitter", 36, rock, 3, 0.5f, new Vector2(-8, 3));

		GameObject tonguey = Enemy("Tonguey", 44, 0.5f);
		Box(tonguey, 1, 1);
		tonguey.AddComponent<Animator>();
		tonguey.AddComponent<Tonguey>();
		// Because it starts at x scale 0, the tongue's 1.5-wide trigger box has no width; it hangs
		// 1.2 units left of the tonguey.
		GameObject tongue = Enemy("tongue", -1.2f, 0, tonguey);
		tongue.transform.localScale = new Vector3(0, 1, 1);
		Box(tongue, 1.5f, 0.3f, true);
	}

	/// <summary>
	/// The Muzzle child sits at local (-0.8, 0.3), left of the spitter's centre; the bullet prefab,
	/// interval, offset and speed go straight into the Spitter script.
	/// </summary>
	static void Spitter(string name, float x, GameObject bullet, float interval, float offset, Vector2 speed) {
		GameObject g = Enemy(name, x, 0.5f);
		Box(g, 1, 1);
		g.AddComponent<Animator>();
		Make("Muzzle", -0.8f, 0.3f, g);
		Spitter spitter = g.AddComponent<Spitter>();
		spitter.bullet = bullet;
		spitter.bulletInterval = interval;
		spitter.bulletOffset = offset;
		spitter.bulletSpeed = speed;
	}
}
