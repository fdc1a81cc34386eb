/*
 * Checks the state machine's rules by driving a small StateBehaviour through ChangeState and
 * comparing the handler names it records, in order. xUnit builds a new test instance per test, so
 * each test starts with Engine.Clear and a fresh machine.
 */
using System.Collections;
using System.Collections.Generic;
using MonsterLove.StateMachine;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules of the state machine that the controllers rest on, through a small StateBehaviour.
/// </summary>
public class StateEngineTests {
	class Machine : StateBehaviour {
		public enum States {
			First,
			Second,
			Third
		}

		/// <summary>
		/// Each handler appends its own name, and tests compare the whole list, so an extra,
		/// missing or reordered call fails.
		/// </summary>
		public List<string> calls = new List<string>();

		void Awake() {
			Initialize<States>();
		}

		void First_Exit() {
			calls.Add("First_Exit");
		}

		void First_Finally() {
			calls.Add("First_Finally");
		}

		IEnumerator Second_Enter() {
			calls.Add("Second_Enter");
			// The one-second wait keeps Second's Enter running, so the next change arrives while
			// it is still in progress.
			yield return new WaitForSeconds(1);
			calls.Add("Second_Entered");
		}

		void Third_Enter() {
			calls.Add("Third_Enter");
		}

		public void Change(States state, StateTransition transition) {
			ChangeState(state, transition);
		}
	}

	readonly Machine machine;

	public StateEngineTests() {
		Engine.Clear();
		machine = new GameObject("Machine").AddComponent<Machine>();
	}

	[Fact]
	public void FindsPrivateHandlersByNameAndRunsExitFinallyThenEnter() {
		// First defines no Enter handler, so entering it records nothing.
		machine.Change(Machine.States.First, StateTransition.Safe);
		machine.Change(Machine.States.Third, StateTransition.Safe);
		Assert.Equal(new[] { "First_Exit", "First_Finally", "Third_Enter" }, machine.calls);
		Assert.Equal(Machine.States.Third, machine.GetState());
	}

	[Fact]
	public void SafeChangeDuringACoroutineEnterWaitsForItsEnd() {
		machine.Change(Machine.States.Second, StateTransition.Safe);
		machine.Change(Machine.States.Third, StateTransition.Safe);
		Assert.Equal(Machine.States.Second, machine.GetState());
		// The test expects the one-second wait to have finished after this call.
		GameTests.Run(60);
		Assert.Equal(new[] { "Second_Enter", "Second_Entered", "Third_Enter" }, machine.calls);
		Assert.Equal(Machine.States.Third, machine.GetState());
	}

	[Fact]
	public void OverwriteStopsACoroutineEnterAndChangesAtOnce() {
		machine.Change(Machine.States.Second, StateTransition.Safe);
		machine.Change(Machine.States.Third, StateTransition.Overwrite);
		Assert.Equal(Machine.States.Third, machine.GetState());
		GameTests.Run(60);
		// Second_Entered is absent because Overwrite stopped the coroutine during its wait.
		Assert.Equal(new[] { "Second_Enter", "Third_Enter" }, machine.calls);
	}
}
