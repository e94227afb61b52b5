/*
 * Keeps the player's health, coins and their HUD text, and spawns a floating number for each
 * change. Health is capped at 100. At 0 or below, the game pauses with the pause menu, shows
 * GAMEOVER and destroys both the GameController and the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStats : MonoBehaviour {
	public float curHealth, armorStrength;
	public int coins;
	public Image hpImage;
	public Text hpText, coinText, gameOverText;
	public GameObject damageThing;

	void Update (){
		// Holding U adds one coin and deals one point of damage each frame.
		if( Input.GetKey(KeyCode.U ) ){
			AdjustCoin(1);
			AdjustHealth(-1);
		}
	}

	public void AdjustHealth (float adj){
		// Armor reduces a hit, down to 0, and leaves a heal (negative adj) as it is. Example: adj 10
		// with armor 3 lowers health by 7.
		adj = adj > 0 ? Mathf.Max(adj - armorStrength, 0) : adj;
		curHealth -= adj;
		if( curHealth > 100){
			curHealth = 100;
		} else if( curHealth <= 0 ){
			GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().
				Pause(GetComponent<PlayerMovement>().pauseMenu);
			gameOverText.text = "GAMEOVER";
			Destroy(GameObject.FindGameObjectWithTag("GameController"));
			Destroy(gameObject);
		}
		// fillAmount is health over 100, so a health of 45 fills 0.45 of the bar.
		hpImage.fillAmount = curHealth / 100;
		hpText.text = curHealth.ToString("F1") + "/100";

		ShowNumbers(adj, "F1", new Color(200, 0, 0), string.Empty );
	}

	public void AdjustCoin (int adj){
		coins += adj;
		coinText.text = coins.ToString();



		ShowNumbers(adj, "F0", Color.yellow, "+");
	}

	void ShowNumbers (float number, string format, Color textColor, string extraText){
		GameObject dmg = Instantiate( damageThing, new Vector2(0,10000), damageThing.transform.rotation ) as GameObject;
		dmg.transform.SetParent(GameObject.Find("Canvas").transform);
		// Spawned off screen; ShowDamage places it 50 above the player's screen position.
		dmg.GetComponent<Text>().text = extraText + number.ToString(format);
		dmg.GetComponent<Text>().color = textColor;
		dmg.GetComponent<ShowDamage>().hurtObj = transform;
		dmg.GetComponent<ShowDamage>().offset = 50;
	}
}
