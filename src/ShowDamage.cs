using UnityEngine;

public class ShowDamage : MonoBehaviour {
	public Transform hurtObj;
	public int offset;
	RectTransform rt;
	bool justInstantiated = true;

	void CustomStart (){
		rt = GetComponent<RectTransform>();
		// Positioning happens on the first Update, after the spawner has set hurtObj and offset. A
		// target destroyed by then leaves the number where it was made.
		if( hurtObj != null ){
			rt.position = Camera.main.WorldToScreenPoint( hurtObj.position );
		}
		rt.position = new Vector2 (rt.position.x, rt.position.y + offset);
		Destroy(gameObject, 0.2f);
		justInstantiated = false;
		print("DID CUSTOM START");
	}

	void Update (){

		if( justInstantiated ){
			CustomStart();
		}

		// The number rises 7.5 pixels per frame, about 90 pixels over its 0.2 s life at 60 fps.
		rt.position = new Vector2 (rt.position.x, rt.position.y + 7.5f);
	}

}
