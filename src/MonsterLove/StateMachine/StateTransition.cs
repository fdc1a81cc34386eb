/*
 * Declares the two-valued StateTransition option, Overwrite or Safe, for the state machine.
 */
namespace MonsterLove.StateMachine {

	public enum StateTransition {
		Overwrite,
		Safe
	}

}
