/*
 * Plays an icon's Glow or Burn animation when a prize manager broadcasts a name, depending on its
 * prefab name and its isWinning and isBurner flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class IconPic : MonoBehaviour {
	public bool isWorldCanvas;
	public ParticleSystem myParticle;
	public bool isWinning;
	public bool isBurner;

	private Animator anim;

	void Start(){
		anim = GetComponent<Animator> ();
		myParticle.GetComponent<Renderer> ().sortingOrder = 20;

		if (isWorldCanvas) {
			Text txt = gameObject.GetComponentInChildren<Text> ();
			txt.material.shader = Shader.Find ("UI/Unlit/Text Custom");
		}
	}

	// listen to events
	void OnEnable () { PrizeManager.PrizeIconNotifier += Glow; }
	void OnDisable () { PrizeManager.PrizeIconNotifier -= Glow; }

	void Glow(string name){
		// Instantiated copies carry the prefab name plus (Clone), so this matches the symbol key
		// sent by fruit cards.
		if ( name+"(Clone)" == gameObject.name) {
			anim.SetTrigger ("Glow");
		}

		if (name == "win" && isWinning) {
			anim.SetTrigger ("Glow");
		}

		if (name == "lost" && isBurner) {
			anim.SetTrigger ("Burn");
		}
	}
}
