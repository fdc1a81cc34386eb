/*
 * Base for state-driven components: it forwards state queries and changes to a StateEngine on the
 * same GameObject, which is looked up on first use and cached. ChangeState without a transition
 * argument uses StateTransition.Safe.
 */
using System;
using UnityEngine;

namespace MonsterLove.StateMachine {
	[RequireComponent(typeof(StateEngine))]
	public class StateBehaviour : MonoBehaviour {
		private StateEngine _stateMachine = null;
		public StateEngine stateMachine {
			get {
				if (_stateMachine == null) {
					_stateMachine = GetComponent<StateEngine>();
				}

				// Throws here rather than returning null when the component is absent.
				if (_stateMachine == null) {
					throw new Exception("Please make sure StateEngine is also present on any StateBehaviour objects");
				}

				return _stateMachine;
			}
		}

		public Enum GetState() {
			return stateMachine.GetState();
		}

		protected void Initialize<T>() {
			stateMachine.Initialize<T>(this);
		}

		protected virtual void ChangeState(Enum newState) {
			stateMachine.ChangeState(newState, StateTransition.Safe);
		}

		protected virtual void ChangeState(Enum newState, StateTransition transition) {
			stateMachine.ChangeState(newState, transition);
		}
	}
}
