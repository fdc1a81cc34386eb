using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace MonsterLove.StateMachine {
	/// <summary>
	/// Runs the states of a StateBehaviour. The handlers of each state are the entity's methods named
	/// State_Enter, State_Exit, State_Finally, State_Update, State_LateUpdate and State_FixedUpdate.
	/// </summary>
	public class StateEngine : MonoBehaviour {
		private Dictionary<Enum, StateMapping> stateLookup;
		private StateMapping currentState;
		private Coroutine currentTransition;
		private bool inTransition;
		private Enum queuedState;

		public static void DoNothing() {
		}

		public static IEnumerator DoNothingCoroutine() {
			yield break;
		}

		public void Initialize<T>(StateBehaviour entity) {
			stateLookup = new Dictionary<Enum, StateMapping>();
			foreach (Enum state in Enum.GetValues(typeof(T))) {
				stateLookup[state] = new StateMapping(state);
			}

			foreach (MethodInfo method in entity.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				string[] names = method.Name.Split('_');
				if (names.Length != 2 || !Enum.IsDefined(typeof(T), names[0])) {
					continue;
				}

				StateMapping mapping = stateLookup[(Enum)Enum.Parse(typeof(T), names[0])];
				switch (names[1]) {
					case "Enter":
						mapping.Enter = CreateCoroutine(entity, method);
						break;
					case "Exit":
						mapping.Exit = CreateCoroutine(entity, method);
						break;
					case "Finally":
						mapping.Finally = CreateAction(entity, method);
						break;
					case "Update":
						mapping.Update = CreateAction(entity, method);
						break;
					case "LateUpdate":
						mapping.LateUpdate = CreateAction(entity, method);
						break;
					case "FixedUpdate":
						mapping.FixedUpdate = CreateAction(entity, method);
						break;
				}
			}
		}

		/// <summary>
		/// Enter and Exit may return void or IEnumerator; a void one runs as a coroutine that ends at once.
		/// </summary>
		private Func<IEnumerator> CreateCoroutine(StateBehaviour entity, MethodInfo method) {
			if (method.ReturnType == typeof(IEnumerator)) {
				return (Func<IEnumerator>)Delegate.CreateDelegate(typeof(Func<IEnumerator>), entity, method);
			}

			Action action = CreateAction(entity, method);
			return () => {
				action();
				return DoNothingCoroutine();
			};
		}

		private Action CreateAction(StateBehaviour entity, MethodInfo method) {
			return (Action)Delegate.CreateDelegate(typeof(Action), entity, method);
		}

		/// <summary>
		/// While an Enter or Exit coroutine runs, a Safe change waits until it ends and Overwrite stops it.
		/// </summary>
		public void ChangeState(Enum newState, StateTransition transition) {
			if (inTransition) {
				if (transition == StateTransition.Safe) {
					queuedState = newState;
					return;
				}
				StopCoroutine(currentTransition);
				queuedState = null;
			}

			currentTransition = StartCoroutine(ChangeToState(stateLookup[newState]));
		}

		private IEnumerator ChangeToState(StateMapping nextState) {
			inTransition = true;
			if (currentState != null) {
				IEnumerator exit = currentState.Exit();
				while (exit.MoveNext()) {
					yield return exit.Current;
				}
				currentState.Finally();
			}

			currentState = nextState;
			IEnumerator enter = currentState.Enter();
			while (enter.MoveNext()) {
				yield return enter.Current;
			}
			inTransition = false;

			if (queuedState != null) {
				Enum state = queuedState;
				queuedState = null;
				ChangeState(state, StateTransition.Safe);
			}
		}

		public Enum GetState() {
			return currentState != null ? currentState.state : null;
		}

		void Update() {
			if (currentState != null) {
				currentState.Update();
			}
		}

		void LateUpdate() {
			if (currentState != null) {
				currentState.LateUpdate();
			}
		}

		void FixedUpdate() {
			if (currentState != null) {
				currentState.FixedUpdate();
			}
		}
	}
}
