using UnityEngine;

public class PlayExtraIdleAnimBehaviour : StateMachineBehaviour {


	[SerializeField]
	private int loopCountsBeforeExtra;

	private int loops;

	// Use this for initialization
	void Start () {
		loops = 0;
	}


	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// The trigger fires on the exit after loopCountsBeforeExtra exits have been counted, so
		// the extra idle plays once every loopCountsBeforeExtra + 1 exits.
		if (loops < loopCountsBeforeExtra) {
			loops ++;
		} else {
			animator.SetTrigger("PlayExtraIdle");
			loops = 0;
		}
	}
}
