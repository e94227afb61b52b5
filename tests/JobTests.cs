/*
 * Plays level 0 through Host.Begin and Host.Play, then checks the scene by object names, the
 * player's components and the screen texts. The engine's state is static and each test reloads it,
 * so the assembly attribute turns off parallel runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads level 0 afresh and plays typed lines as the example does.
public class JobTests {
	static void Begin (params string[] lines){
		Host.Begin();
		More(lines);
	}

	static void More (params string[] lines){
		foreach( string l in lines ) Host.Play(l);
	}

	static GameObject Find (string name) => GameObject.Find(name);
	static string Text (string name) => Find(name).GetComponent<Text>().text;
	static PlayerStats Stats => Find("Player").GetComponent<PlayerStats>();
	static Transform Slot (int i) => Find("Player").GetComponent<PlayerAttack>().slots[i].transform;
	/// <summary>
	/// The item in a slot is its first child, or null when the slot is empty.
	/// </summary>
	static string Item (int i) => Slot(i).childCount > 0 ? Slot(i).GetChild(0).name : null;
	static string Sprite (string name) => Find(name).GetComponent<SpriteRenderer>().sprite.name;

	[Fact]
	public void Walk (){
		// Six frames at 5 units a second move 6 × 5/60 = 0.5; one frame left and up then gives 0.5
		// − 1/12 = 5/12 across and 1/12 up, with the player turned left.
		Begin("right", "right", "right", "right", "right", "right");
		Transform p = Find("Player").transform;
		Assert.Equal(0.5f, p.position.x, 3);
		More("left", "up");
		Assert.True(p.localScale.x < 0);
		Assert.Equal(5 / 12f, p.position.x, 3);
		Assert.Equal(1 / 12f, p.position.y, 3);
	}

	[Fact]
	public void Roll (){
		// The roll covers 1/12 in its first frame, and its Blink clone is gone within six more
		// frames.
		Begin("C");
		Assert.Equal(1 / 12f, Find("Player").transform.position.x, 3);
		Assert.NotNull(Find("Blink(Clone)"));
		More("wait 0.1");
		Assert.Null(Find("Blink(Clone)"));
	}

	[Fact]
	public void SwordHitsAndKillsSlime (){
		// 20 − 10 leaves 10 and pushes the slime past x 3; the number shows at 300 because the
		// slime stood 3 units from the camera at 100 pixels a unit. Two seconds on, a coin and a
		// dead slime replace it, and the dead slime goes within five more.
		Begin("at Slime", "Space", "wait 0.1");
		Assert.Equal(10, Find("Slime").GetComponent<EnemyHealth>().curHealth);
		Assert.True(Find("Slime").transform.position.x > 3);
		Assert.Equal("-10", Text("DamageNumber(Clone)"));
		Assert.Equal(300, Find("DamageNumber(Clone)").transform.position.x);
		More("wait 2");
		Assert.Null(Find("Slime"));
		Assert.NotNull(Find("Coin(Clone)"));
		Assert.NotNull(Find("DeadSlime(Clone)"));
		More("wait 5");
		Assert.Null(Find("DeadSlime(Clone)"));
	}

	[Fact]
	public void RobQuestGuyOnce (){
		// The first hit puts the quest guy's shirt in the first slot and swaps his sprite; a
		// second hit gives nothing more.
		Begin("at QuestGuy", "Space", "wait 1");
		Assert.Equal("Please! Just take this.\nIt's all I have. Please don't hurt me.", Text("SignText"));
		Assert.Equal("NekkidQuestGuy", Sprite("QuestGuy"));
		Assert.Equal("Shirt(Clone)", Item(0));
		More("Space", "wait 1");
		Assert.Null(Item(1));
	}

	[Fact]
	public void Coin (){
		// The empty line plays a second frame; the coin adds 5 to 30, removes itself and shows
		// "+5".
		Begin("at Coin", "");
		Assert.Equal(35, Stats.coins);
		Assert.Null(Find("Coin"));
		Assert.Equal("+5", Text("DamageNumber(Clone)"));
	}

	[Fact]
	public void Pause (){
		Begin("P");
		Assert.NotNull(Find("PauseMenu"));
		Assert.Equal(0, Time.timeScale);
		More("Escape");
		Assert.Null(Find("PauseMenu"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Inventory (){
		Begin("I");
		Assert.NotNull(Find("Inventory"));
		Assert.Equal(0, Time.timeScale);
		More("I");
		Assert.Null(Find("Inventory"));
	}

	[Fact]
	public void MoveAndSwapItems (){
		Begin("at Merchant", "E", "click BuyPotion", "click BuyMushroom", "I", "I", "click Slot1", "click Slot3");
		Assert.Null(Item(0));
		Assert.Equal("Potion(Clone)", Item(2));
		More("click Slot2", "click Slot3");
		Assert.Equal("Mushroom(Clone)", Item(2));
		Assert.Equal("Potion(Clone)", Item(1));
	}

	[Fact]
	public void ConsumePotion (){
		// LeftShift with a click uses the item: the potion's strength of −20 heals 80 to 100 and
		// uses it up.
		Begin("at Merchant", "E", "click BuyPotion", "I", "I", "LeftShift click Slot1");
		Assert.Equal(100, Stats.curHealth);
		Assert.Null(Item(0));
	}

	[Fact]
	public void EquipAndUnequipArmor (){
		// Script errors reach Console.Error through print, so capturing it shows that clicking the
		// empty chest slot with nothing held throws nothing.
		System.IO.TextWriter err = System.Console.Error;
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.Console.SetError(log);
		Begin("I", "click ChestSlot");
		System.Console.SetError(err);
		Assert.DoesNotContain("Exception", log.ToString());
		// Equipping the 10-coin armor sets strength 3, its text, and its name on the armor
		// animator and the slot; unequipping into Slot2 restores all of them.
		Begin("at Merchant", "E", "click BuyArmor", "I", "I", "click Slot1", "click ChestSlot");
		Assert.Equal(3, Stats.armorStrength);
		Assert.Equal("Armor\n3", Text("ArmorText"));
		Assert.Equal("ArmorItem", Find("Armor").GetComponent<Animator>().runtimeAnimatorController.name);
		Assert.Equal("ArmorItem", Find("ChestSlot").GetComponent<Image>().sprite.name);
		More("click ChestSlot", "click Slot2");
		Assert.Equal(0, Stats.armorStrength);
		Assert.Equal("Armor\n0", Text("ArmorText"));
		Assert.Equal("Armor", Find("Armor").GetComponent<Animator>().runtimeAnimatorController.name);
		Assert.Equal("Chest", Find("ChestSlot").GetComponent<Image>().sprite.name);
		Assert.Equal("ArmorItem(Clone)", Item(1));
	}

	[Fact]
	public void ShopBuysPotion (){
		Begin("at Merchant", "E");
		Assert.NotNull(Find("Shop"));
		Assert.Equal(0, Time.timeScale);
		More("click BuyPotion");
		// 30 − 5 coins and a stock of 2 − 1.
		Assert.Equal(25, Stats.coins);
		Assert.Equal(1, Find("BuyPotion").GetComponent<BuyItem>().amount);
		Assert.Equal("Potion(Clone)", Item(0));
		More("P");
		Assert.Null(Find("Shop"));
	}

	[Fact]
	public void GoldenSwordSpawnsSlimesAndChangesSigns (){
		Begin("at GoldenSword");
		// 19 coins is under the price of 20, so nothing sells; with 30 the purchase leaves 10,
		// brings in the two slimes under Enemies and moves the sign to its second message.
		// Equipped, the sword's strength of 25 becomes the attack damage.
		Stats.coins = 19;
		More("E");
		Assert.NotNull(Find("GoldenSword"));
		Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
		Stats.coins = 30;
		More("E");
		Assert.Equal(10, Stats.coins);
		Assert.Equal("GoldSword(Clone)", Item(0));
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Enemy").Length);
		Assert.Null(Find("GoldenSword"));
		More("at Sign", "E");
		Assert.Equal("The slimes are back!\nGo get them.", Text("SignText"));
		More("I", "click Slot1", "click SwordSlot");
		Assert.Equal(25, Find("Player").GetComponent<PlayerAttack>().damage);
		Assert.Equal("Damage\n25", Text("DamageText"));
	}

	[Fact]
	public void Sign (){
		Begin("at Sign", "E");
		Assert.Equal("Welcome to the village.\nThe merchant sells potions.", Text("SignText"));
		// "at" alone ends the touch and hides the text; after touching again, a frame with E but
		// no trigger messages still shows the sign.
		More("at");
		Assert.Null(Find("SignText"));
		More("at Sign", "");
		Engine.keys.Add(KeyCode.E);
		Engine.Frame(null, null);
		Assert.NotNull(Find("SignText"));
	}

	[Fact]
	public void Chest (){
		Begin("at Chest", "E");
		Assert.NotNull(Find("ChestInventory"));
		Assert.NotNull(Find("Inventory"));
		Assert.Equal(0, Time.timeScale);
		More("I");
		Assert.Null(Find("ChestInventory"));
		Assert.Null(Find("Inventory"));
	}

	[Fact]
	public void Door (){
		// The door opens at once but the player stays put, even pushed right; 0.25 s later it
		// stands at the level position 50 under the level camera, and the door shows closed again.
		Begin("at Door", "E", "right");
		Assert.Equal("DoorOpen", Sprite("Door"));
		Assert.Equal(0, Find("Player").transform.position.x);
		More("wait 0.25");
		Assert.Equal("Door", Sprite("Door"));
		Assert.Equal(50, Find("Player").transform.position.x);
		Assert.Equal("LevelCamera", Camera.main.name);
		Assert.Null(Find("Main Camera"));
	}

	[Fact]
	public void HealthShowsAndGameOver (){
		// One mushroom's strength of 40 takes 80 to 40, so the bar reads 0.4, and the newest
		// canvas child is the floating number. The second takes health to 0: game over removes the
		// player, the controller and the inventory, and time runs again.
		Begin("at Merchant", "E", "click BuyMushroom", "click BuyMushroom", "I", "I", "LeftShift click Slot1");
		Assert.Equal("40.0/100", Text("HpText"));
		Assert.Equal(0.4f, Find("HpBar").GetComponent<Image>().fillAmount, 3);
		Transform c = Find("Canvas").transform;
		Assert.Equal("40.0", c.GetChild(c.childCount - 1).GetComponent<Text>().text);
		Assert.Equal(200, c.GetChild(c.childCount - 1).GetComponent<Text>().color.r);
		More("LeftShift click Slot2");
		Assert.Equal("GAMEOVER", Text("GameOverText"));
		Assert.Null(Find("Player"));
		Assert.Null(Find("GameController"));
		Assert.Null(Find("Inventory"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void HoldU (){
		// One frame holding U adds one coin and one health point.
		Begin("U");
		Assert.Equal(31, Stats.coins);
		Assert.Equal(81, Stats.curHealth);
	}

	[Fact]
	public void RestartRunsAgain (){
		// After Restart the level loads again with time running and the menu shut, and the sword
		// still hits.
		Begin("P", "click Restart");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Find("PauseMenu"));
		More("at Slime", "Space", "wait 0.5");
		Assert.Equal(10, Find("Slime").GetComponent<EnemyHealth>().curHealth);
		Assert.True(Find("Slime").transform.position.x > 3);
		More("wait 1");
		Assert.Null(Find("Slime"));
	}

	[Fact]
	public void Quit (){
		Begin("P", "click Quit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void FloatingNumberRisesOverTarget (){
		// The number rises 7.5 per frame from 57.5 and is gone within 0.2 s.
		Begin("U", "");
		Transform n = Find("DamageNumber(Clone)").transform;
		Assert.Equal(0, n.position.x);
		Assert.Equal(57.5f, n.position.y);
		More("");
		Assert.Equal(65, n.position.y);
		More("wait 0.2");
		Assert.Null(Find("DamageNumber(Clone)"));
	}

	[Fact]
	public void AdjustHealthTakesArmorAndCaps (){
		// A positive amount is damage less armor: 10 − 3 = 7 takes 80 to 73, and 2 is wholly
		// stopped. A negative one heals: 73 + 10 = 83, and a further 50 stops at 100.
		Begin();
		Stats.armorStrength = 3;
		Stats.AdjustHealth(10);
		Assert.Equal(73, Stats.curHealth);
		Stats.AdjustHealth(2);
		Assert.Equal(73, Stats.curHealth);
		Stats.AdjustHealth(-10);
		Assert.Equal(83, Stats.curHealth);
		Stats.AdjustHealth(-50);
		Assert.Equal(100, Stats.curHealth);
		Assert.Equal("100.0/100", Text("HpText"));
	}

	[Fact]
	public void BuyRefusesWithoutStockCoinsOrRoom (){
		// The armor's stock of 1 refuses the second purchase, and 4 coins are under a potion's 5.
		// With 30 coins the three free slots take two potions and a mushroom, 30 − 15 = 15, and
		// the last mushroom finds no room.
		Begin("at Merchant", "E", "click BuyArmor", "click BuyArmor");
		Assert.Equal(20, Stats.coins);
		Assert.Null(Item(1));
		Stats.coins = 4;
		More("click BuyPotion");
		Assert.Equal(4, Stats.coins);
		Assert.Null(Item(1));
		Stats.coins = 30;
		More("click BuyPotion", "click BuyPotion", "click BuyMushroom", "click BuyMushroom");
		Assert.Equal(15, Stats.coins);
		Assert.Equal(2, Find("BuyMushroom").GetComponent<BuyItem>().amount);
		Assert.Equal("ArmorItem(Clone)", Item(0));
	}

	[Fact]
	public void AnyPauseClosesEveryPanel (){
		Begin("at Merchant", "E", "I");
		Assert.Null(Find("Shop"));
		Assert.Null(Find("Inventory"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void WrongSlotSendsItemBack (){
		// The chest slot refuses a potion, which ends up back in the first slot, not in Slot2.
		Begin("at Merchant", "E", "click BuyPotion", "I", "I", "click Slot1", "click ChestSlot", "click Slot2");
		Assert.Equal("Potion(Clone)", Item(0));
		Assert.Null(Item(1));
		Assert.Equal("Armor\n0", Text("ArmorText"));
	}

	[Fact]
	public void SlimeIgnoresHitsDuringKnockBack (){
		// A second hit at once is ignored, and so is one 49 frames in; after 60 frames, a second
		// of game time, hits land again.
		Begin("");
		EnemyHealth e = Find("Slime").GetComponent<EnemyHealth>();
		e.AdjustHealth(-10);
		e.AdjustHealth(-10);
		Assert.Equal(10, e.curHealth);
		More("wait 0.8");
		e.AdjustHealth(-10);
		Assert.Equal(10, e.curHealth);
		More("wait 0.2");
		e.AdjustHealth(-10);
		Assert.Equal(0, e.curHealth);
	}

	[Fact]
	public void DoorWaitStandsStillWhilePaused (){
		// The door's delay runs on game time, so a second paused leaves the player at 0; 0.25 s
		// after unpausing it moves.
		Begin("at Door", "E", "P", "wait 1");
		Assert.Equal(0, Find("Player").transform.position.x);
		More("P", "wait 0.25");
		Assert.Equal(50, Find("Player").transform.position.x);
	}

	[Fact]
	public void LightAttackHitsSlimeNotQuestGuy (){
		// Attack called directly after LightAttack damages the slime but leaves the quest guy and
		// his shirt alone.
		Begin("");
		PlayerAttack a = Find("Player").GetComponent<PlayerAttack>();
		a.LightAttack();
		a.Attack(Find("Slime").transform);
		a.Attack(Find("QuestGuy").transform);
		Assert.Equal(10, Find("Slime").GetComponent<EnemyHealth>().curHealth);
		Assert.Equal("QuestGuy", Sprite("QuestGuy"));
		Assert.Null(Item(0));
	}
}
