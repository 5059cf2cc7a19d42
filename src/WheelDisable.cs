/*
 * Hides the animated object when its animator exits this state.
 */
using UnityEngine;


public class WheelDisable : StateMachineBehaviour {

	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		animator.gameObject.SetActive (false);
	}
}
