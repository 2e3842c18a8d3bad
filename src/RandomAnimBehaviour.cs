using UnityEngine;

public class RandomAnimBehaviour : StateMachineBehaviour
{
	// Losowy wybór numeru animacji przy wejściu do maszyny stanów.
	public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
	{
		// The integer Range excludes its maximum, so the value is 0 to 3.
		animator.SetInteger("numer_animacji", Random.Range(0, 4));
	}
}
