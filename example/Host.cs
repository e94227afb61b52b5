// The host's part for the engine stand-in, not Unity: builds the scene of level 0 in code, plays
// typed lines a frame each, and prints a line of what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
	/// <summary>
	/// Maps a clickable object's name to what a click runs; Load rebuilds it, so after a reload the
	/// actions reach the new scene's components.
	/// </summary>
	static Dictionary<string, Action> buttons;
	/// <summary>
	/// near is what the player touches now and next what the last "at" word named; Touch moves near
	/// to next on the following frame.
	/// </summary>
	static GameObject player, sword, near, next;
	/// <summary>
	/// True once near has had OnTriggerEnter2D, so later frames send OnTriggerStay2D.
	/// </summary>
	static bool touching;
	static Text hpText, coinText, overText, signText, armorText, damageText;
	static Image hpBar;
	static Transform canvas;
	/// <summary>
	/// The nine slots in the order of names in Load, Slot1 to Slot4 and then the wearable slots;
	/// Screen prints the first child of each.
	/// </summary>
	static Transform[] slots;
	static string[] panels = { "Inventory", "Shop", "PauseMenu", "ChestInventory" };

	static void Main (){
		Begin();
		string line;
		while( !Engine.quit && (line = Console.ReadLine()) != null ){
			Console.WriteLine(Play(line));
		}
	}

	/// <summary>
	/// The loader goes in before the load. quit and timeScale are static and outlive an earlier
	/// run, so a pause left at 0 would freeze the new one.
	/// </summary>
	public static void Begin (){
		Engine.loaders[0] = Load;
		Engine.quit = false;
		Time.timeScale = 1;
		Application.LoadLevel(0);
	}

	/// <summary>
	/// One frame with the line's input, or with wait, that many seconds of frames.
	/// </summary>
	public static string Play (string line){
		// An empty line gives no words and plays one frame with no input.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string click = null;
		float wait = 0;
		for( int i = 0; i < w.Length; i ++ ){
			switch( w[i] ){
				case "left": Engine.axes["Horizontal"] = -1; break;
				case "right": Engine.axes["Horizontal"] = 1; break;
				case "up": Engine.axes["Vertical"] = 1; break;
				case "down": Engine.axes["Vertical"] = -1; break;
				// "at" alone, or a name with no active object, sets next to null, so the next
				// frame sends OnTriggerExit2D to what was touched.
				case "at": next = i + 1 < w.Length ? GameObject.Find(w[++i]) : null; break;
				case "click": click = i + 1 < w.Length ? w[++i] : null; break;
				// A word that does not parse leaves wait at 0, so only the one frame runs.
				case "wait": if( i + 1 < w.Length ) float.TryParse(w[++i], NumberStyles.Float, CultureInfo.InvariantCulture, out wait); break;
				default:
					// Other words are keys held for this frame only, since Engine.Frame clears
					// keys and axes. The letter test keeps a number such as "3" from parsing as a
					// key value, and the parse is case-sensitive.
					if( char.IsLetter(w[i][0]) && Enum.TryParse(w[i], out KeyCode k) ) Engine.keys.Add(k);
					break;
			}
		}
		// The click runs only when its object is active and has an entry, so a button in a hidden
		// panel ignores it; it runs after the trigger messages and before Update.
		Engine.Frame(Touch, () => {
			if( click != null && GameObject.Find(click) != null && buttons.TryGetValue(click, out Action a) ) a();
		});
		// The first frame already ran, so round(wait × 60) − 1 more follow, all without input:
		// "wait 0.25" gives 15 frames in all, "wait 0.1" six.
		for( int f = 1; f < Math.Round(wait * 60); f ++ ){
			Engine.Frame(Touch, null);
		}
		return Screen();
	}

	// The physics messages between the player and what it touches.
	static void Touch (){
		// After game over no active Player remains, and no trigger messages are sent.
		if( GameObject.FindGameObjectWithTag("Player") == null ) return;
		// On a new target the old one gets OnTriggerExit2D and the new one starts at
		// OnTriggerEnter2D.
		if( next != near ){
			Send(near, "OnTriggerExit2D");
			near = next;
			touching = false;
		}
		Send(near, touching ? "OnTriggerStay2D" : "OnTriggerEnter2D");
		touching = true;
	}

	static void Send (GameObject other, string message){
		if( other == null ) return;
		// Messages go both ways: the touched object hears of the player's collider, and the sword
		// of the touched object's.
		other.SendMessage(message, player.GetComponent<Collider2D>());
		sword.SendMessage(message, other.GetComponent<Collider2D>());
	}

	static string Screen (){
		List<string> s = new List<string>{ "hp " + hpText.text + " " + hpBar.fillAmount.ToString("0.##"), "coins " + coinText.text };
		if( overText.text != "" ) s.Add(overText.text);
		if( Time.timeScale == 0 ) s.Add("paused");
		foreach( string p in panels ){
			if( GameObject.Find(p) != null ) s.Add(p);
		}
		if( GameObject.Find("SignText") != null ) s.Add("sign " + signText.text);
		// An empty slot shows "-", so a potion in the first slot alone gives "Potion(Clone),-,…".
		s.Add("slots " + string.Join(",", Array.ConvertAll(slots, t => t.childCount > 0 ? t.GetChild(0).name : "-")));
		s.Add(armorText.text);
		s.Add(damageText.text);
		for( int i = 0; i < canvas.childCount; i ++ ){
			Transform n = canvas.GetChild(i);
			if( n.GetComponent<ShowDamage>() != null ) s.Add(n.GetComponent<Text>().text + " at " + Pos(n));
		}
		GameObject pl = GameObject.FindGameObjectWithTag("Player");
		if( pl != null ) s.Add("player " + Pos(pl.transform) + (pl.transform.localScale.x < 0 ? " left" : " right"));
		foreach( GameObject e in GameObject.FindGameObjectsWithTag("Enemy") ){
			s.Add(e.name + " " + Pos(e.transform) + " " + e.GetComponent<EnemyHealth>().curHealth);
		}
		// With no active camera tagged MainCamera, nothing follows "camera ".
		s.Add("camera " + Camera.main?.name);
		return string.Join(" | ", s).Replace("\n", " / ");
	}

	/// <summary>
	/// Invariant culture with at most two decimals: an x of 5/12 prints as "0.42".
	/// </summary>
	static string Pos (Transform t){
		return t.position.x.ToString("0.##", CultureInfo.InvariantCulture) + "," + t.position.y.ToString("0.##", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Level 0, made in the order of shared/JOBS.md; prefabs are inactive objects, art is named and blank.
	/// </summary>
	public static void Load (){
		// The new level starts with nothing touched. Load runs inside Application.LoadLevel while
		// Engine.loading is set, so AddComponent sends no Awake and every field below is set
		// before LoadLevel sends Awake to the scene.
		near = next = null;
		GameObject cam = Make("Main Camera", "MainCamera", null);
		cam.AddComponent<Camera>();
		// Also tagged MainCamera but inactive; Camera.main takes the first active one, so this
		// camera serves only once it is active and Main Camera is not.
		GameObject levelCam = Make("LevelCamera", "MainCamera", null, false);
		levelCam.AddComponent<Camera>();
		levelCam.transform.position = new Vector3(50, 0, 0);
		GameController gc = Make("GameController", "GameController", null).AddComponent<GameController>();
		canvas = Make("Canvas", null, null).transform;
		hpBar = Make("HpBar", null, canvas).AddComponent<Image>();
		hpBar.fillAmount = 0.8f;
		hpText = Label("HpText", canvas, "80.0/100");
		coinText = Label("CoinText", canvas, "30");
		overText = Label("GameOverText", canvas, "");
		signText = Label("SignText", canvas, "");
		signText.gameObject.SetActive(false);

		player = Make("Player", "Player", null);
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<Collider2D>();
		Animator anim = player.AddComponent<Animator>();
		PlayerMovement pm = player.AddComponent<PlayerMovement>();
		PlayerAttack pa = player.AddComponent<PlayerAttack>();
		PlayerStats ps = player.AddComponent<PlayerStats>();
		Animator armor = Make("Armor", null, player.transform).AddComponent<Animator>();
		armor.runtimeAnimatorController = Ctrl("Armor");
		sword = Make("Sword", null, player.transform);
		Animator swordAnim = sword.AddComponent<Animator>();
		swordAnim.runtimeAnimatorController = Ctrl("Sword");
		sword.AddComponent<Collider2D>();
		sword.AddComponent<SwordCol>();
		pm.maxSpeed = 5;
		pm.rollForce = 5;
		pm.anim = new[]{ anim, armor, swordAnim };
		pa.damage = 10;
		pa.nekkidQuestGuy = Art("NekkidQuestGuy");
		ps.curHealth = 80;
		ps.coins = 30;
		ps.hpImage = hpBar;
		ps.hpText = hpText;
		ps.coinText = coinText;
		ps.gameOverText = overText;

		GameObject inv = Make("Inventory", null, canvas);
		Inventory iv = inv.AddComponent<Inventory>();
		buttons = new Dictionary<string, Action>();
		string[] names = { "Slot1", "Slot2", "Slot3", "Slot4", "ChestSlot", "SwordSlot", "RingSlot", "ShieldSlot", "HelmetSlot" };
		// Parallel to names: the first four slots take any item, and the rest carry the one kind
		// they accept, matching the tags Item gives.
		string[] tags = { "Slot", "Slot", "Slot", "Slot", "Chest", "Sword", "Ring", "Shield", "Helmet" };
		slots = new Transform[names.Length];
		for( int i = 0; i < names.Length; i ++ ){
			Transform t = slots[i] = Make(names[i], tags[i], inv.transform).transform;
			// t is declared inside the loop, so each closure keeps its own slot.
			buttons[names[i]] = i < 4 ? () => iv.Slot(t) : () => iv.WearableSlot(t);
		}
		iv.invChest = slots[4].gameObject.AddComponent<Image>();
		iv.invSword = slots[5].gameObject.AddComponent<Image>();
		iv.chest = iv.invChest.sprite = Art("Chest");
		iv.sword = iv.invSword.sprite = Art("Sword");
		iv.ring = Art("Ring");
		iv.shield = Art("Shield");
		iv.helmet = Art("Helmet");
		iv.chestText = armorText = Label("ArmorText", inv.transform, "Armor\n0");
		iv.swordText = damageText = Label("DamageText", inv.transform, "Damage\n10");
		iv.chestAnim = armor;
		iv.swordAnim = swordAnim;

		GameObject shop = Make("Shop", null, canvas);
		// Price, then stock: potion 5 coins and 2, mushroom 5 and 3, armor 10 and 1; the golden
		// sword below is 20 and 1.
		BuyItem potion = Seller(Make("BuyPotion", null, shop.transform), 5, 2);
		BuyItem mushroom = Seller(Make("BuyMushroom", null, shop.transform), 5, 3);
		BuyItem armorBuy = Seller(Make("BuyArmor", null, shop.transform), 10, 1);
		GameObject pause = Make("PauseMenu", null, canvas, false);
		buttons["Restart"] = Make("Restart", null, pause.transform).AddComponent<Menu>().Restart;
		buttons["Quit"] = Make("Quit", null, pause.transform).AddComponent<Menu>().Quit;
		GameObject chestInv = Make("ChestInventory", null, canvas, false);
		buttons["BuyPotion"] = potion.Buy;
		buttons["BuyMushroom"] = mushroom.Buy;
		buttons["BuyArmor"] = armorBuy.Buy;
		gc.pausedUIElements = new[]{ inv, pause, shop, chestInv };
		pm.inventory = inv;
		pm.pauseMenu = pause;
		iv.buyOptions = shop;

		GameObject merchant = Make("Merchant", null, null);
		merchant.AddComponent<Merchant>().buyOptions = shop;
		merchant.AddComponent<Collider2D>();
		GameObject stand = Make("GoldenSword", null, null);
		BuyItem goldBuy = Seller(stand, 20, 1);
		GoldenSword gs = stand.AddComponent<GoldenSword>();
		stand.AddComponent<Collider2D>();

		Board("Sign", "Untagged", "Welcome to the village.", "The merchant sells potions.", "The slimes are back!", "Go get them.");
		// The quest guy's tag has a space, and its sprite is what PlayerAttack's nekkidQuestGuy
		// replaces.
		Board("QuestGuy", "Quest guy", "Hello there.", "Nice day.", "You found the sword.", "Be careful.").gameObject.AddComponent<SpriteRenderer>().sprite = Art("QuestGuy");

		EnemyHealth slime = Slime(null, 3, 0);
		GameObject coin = Make("Coin", null, null);
		coin.AddComponent<Coin>().value = 5;
		coin.AddComponent<Collider2D>();
		GameObject chestObj = Make("Chest", null, null);
		Chest chest = chestObj.AddComponent<Chest>();
		chest.chestInv = chestInv;
		chest.inv = inv;
		chestObj.AddComponent<Collider2D>();
		GameObject door = Make("Door", null, null);
		FakeLevelLoader fl = door.AddComponent<FakeLevelLoader>();
		door.AddComponent<SpriteRenderer>().sprite = Art("Door");
		door.AddComponent<Collider2D>();
		fl.allCams = new[]{ cam, levelCam };
		fl.levelCam = levelCam;
		fl.levelPos = new Vector2(50, 0);
		fl.changeSprite = Art("DoorOpen");

		// Inactive templates that are cloned when used; one damage number serves the player and
		// all three slimes.
		GameObject number = Make("DamageNumber", null, null, false);
		number.AddComponent<RectTransform>();
		number.AddComponent<Text>();
		number.AddComponent<ShowDamage>();
		ps.damageThing = number;
		pm.blink = Make("Blink", null, null, false);
		potion.itemBeingSold = Item("Potion", "Consumable", -20, false);
		mushroom.itemBeingSold = Item("Mushroom", "Consumable", 40, false);
		armorBuy.itemBeingSold = Item("ArmorItem", "Chest", 3, true);
		goldBuy.itemBeingSold = Item("GoldSword", "Sword", 25, true);
		pa.questGuysShirt = Item("Shirt", "Chest", 1, true);
		// Named Coin like the one in play but inactive, so GameObject.Find("Coin") never returns
		// it.
		GameObject loot = Make("Coin", null, null, false);
		loot.AddComponent<Coin>().value = 5;
		loot.AddComponent<Collider2D>();
		GameObject dead = Make("DeadSlime", null, null, false);
		// Two more slimes sit under an inactive parent, so tag searches miss them until the golden
		// sword's purchase brings them in.
		GameObject enemies = gs.enemiesToSpawn = Make("Enemies", null, null, false);
		foreach( EnemyHealth e in new[]{ slime, Slime(enemies.transform, 3, 2), Slime(enemies.transform, 3, -2) } ){
			e.damageThing = number;
			e.deadSlime = dead;
			e.loot = loot;
		}
	}

	static GameObject Make (string name, string tag, Transform parent, bool on = true){
		GameObject g = new GameObject(name);
		if( tag != null ) g.tag = tag;
		g.transform.SetParent(parent);
		g.SetActive(on);
		return g;
	}

	static Text Label (string name, Transform parent, string text){
		Text t = Make(name, null, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static Sprite Art (string name){
		return new Sprite{ name = name };
	}

	static RuntimeAnimatorController Ctrl (string name){
		return new RuntimeAnimatorController{ name = name };
	}

	static BuyItem Seller (GameObject g, int price, int amount){
		BuyItem b = g.AddComponent<BuyItem>();
		b.price = price;
		b.amount = amount;
		return b;
	}

	static Sign Board (string name, string tag, params string[] lines){
		GameObject g = Make(name, tag, null);
		Sign s = g.AddComponent<Sign>();
		s.signText = signText.transform;
		// Lines needs at least four entries, or this throws.
		s.message = new[]{ lines[0], lines[1] };
		s.messageTwo = new[]{ lines[2], lines[3] };
		g.AddComponent<Collider2D>();
		return s;
	}

	/// <summary>
	/// 20 health, so two hits of the sword's 10 kill a slime.
	/// </summary>
	static EnemyHealth Slime (Transform parent, float x, float y){
		GameObject g = Make("Slime", "Enemy", parent);
		g.transform.position = new Vector3(x, y, 0);
		EnemyHealth e = g.AddComponent<EnemyHealth>();
		e.curHealth = 20;
		g.AddComponent<Rigidbody2D>();
		g.AddComponent<Animator>();
		g.AddComponent<Collider2D>();
		return e;
	}

	/// <summary>
	/// Templates stay inactive and carry the tag of the slot kind they fit; a wearable gets a
	/// controller named after itself, which equipping passes on, and any other item gets a
	/// Consumable.
	/// </summary>
	static GameObject Item (string name, string tag, float strength, bool wearable){
		GameObject g = Make(name, tag, null, false);
		Item it = g.AddComponent<Item>();
		it.strength = strength;
		it.isWearable = wearable;
		it.itemSprite = Art(name);
		if( wearable ){
			g.AddComponent<Animator>().runtimeAnimatorController = Ctrl(name);
		} else{
			g.AddComponent<Consumable>();
		}
		return g;
	}
}
