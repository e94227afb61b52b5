using UnityEngine;

public class PlayerMovement : MonoBehaviour {
	public GameObject inventory, pauseMenu;
	bool facingRight = true;
	public float maxSpeed;
	float canMove = 1;
	public float rollForce;
	public Animator[] anim;
	public GameObject blink;
	Rigidbody2D rb;
	GameController gameController;
	PlayerAttack attackScript;
	public bool canMoveOverride = true;

	/// <summary>
	/// Clears any movement freeze still set when a new level loads.
	/// </summary>
	void OnLevelWasLoaded(){
		canMoveOverride = true;
	}


	void Awake (){
		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		attackScript = GetComponent<PlayerAttack>();
		rb = GetComponent<Rigidbody2D>();
	}
	
	void Update () {
		for( int i = 0; i < anim.Length; i ++ ){
			if( anim[i].GetCurrentAnimatorStateInfo(0).IsTag("Attack") ){
				canMove = 0;
				attackScript.StrongAttack();
				rb.velocity = Vector2.zero;
			}else{
				canMove = 1;
			}
		}

		if( Input.GetKeyDown(KeyCode.I) ){
			gameController.Pause(inventory);
		}
		if( Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.P) ){
			gameController.Pause(pauseMenu);
		}
		
		if( canMove == 1 && canMoveOverride){
			float horiz = Input.GetAxis("Horizontal");
			float vertical = Input.GetAxis("Vertical");
			rb.velocity = new Vector2(horiz * maxSpeed * canMove, vertical * maxSpeed * canMove);
			for( int i = 0; i < anim.Length; i ++ ){
				// Speed uses the sum of both axes, so opposite inputs such as horiz 1 and vertical
				// -1 give 0.
				anim[i].SetFloat("Speed", Mathf.Abs(horiz+vertical));
			}
			
			if( horiz > 0 && !facingRight )
				Flip();
			else if( horiz < 0 && facingRight )
				Flip();

			if( Input.GetKeyDown(KeyCode.Space) ){
				Attack();
			}
			
			if( Input.GetKeyDown(KeyCode.C ) ){
				Roll();
			}
		}
	}

	void Flip (){
		facingRight = !facingRight;
		Vector3 heading = transform.localScale;
		// Negating the x scale mirrors the sprite and also sets the roll direction.
		heading.x *= -1;
		transform.localScale = heading;
	}

	void Attack (){
		for( int i = 0; i < anim.Length; i ++ ){
			anim[i].SetTrigger("Attack");
		}
	}

	void Roll (){
		rb.AddForce(transform.right * transform.localScale.x * rollForce, ForceMode2D.Impulse );
		GameObject go = Instantiate( blink, transform.position, transform.rotation ) as GameObject;
		go.transform.localScale = transform.localScale;
		Destroy(go, 0.05f);
	}
}
