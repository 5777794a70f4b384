// Stand-in for ICode (Unitycoding) state machines: StateMachine, State, StateTransition, StateAction and Condition, run by ICodeBehaviour on the engine's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ICode
{
    [Serializable]
    public class StateMachine
    {
        public string Name;
        public List<State> States = new List<State>();
        // The state entered when the machine starts; the first state when not set.
        public State StartState;
        public List<FsmVariable> Variables = new List<FsmVariable>();

        public FsmVariable GetVariable(string name)
        {
            return Variables.Find(v => v.Name == name);
        }

        // Sets the value of the variable with that name; returns false when there is none.
        public bool SetVariable(string name, object value)
        {
            FsmVariable variable = GetVariable(name);
            if (variable == null)
                return false;
            variable.SetValue(value);
            return true;
        }
    }

    [Serializable]
    public class State
    {
        public string Name;
        public List<StateAction> Actions = new List<StateAction>();
        public List<StateTransition> Transitions = new List<StateTransition>();
    }

    // Moves to ToState once all its conditions validate in the same frame.
    [Serializable]
    public class StateTransition
    {
        public State ToState;
        public List<Condition> Conditions = new List<Condition>();
    }

    [Serializable]
    public abstract class StateAction
    {
        public bool IsFinished { get; private set; }
        public ICodeBehaviour Owner { get; internal set; }

        internal void Enter(ICodeBehaviour owner)
        {
            Owner = owner;
            IsFinished = false;
            OnEnter();
        }

        public virtual void OnEnter()
        {
        }

        // Called every frame while the state is active and the action has not finished.
        public virtual void OnUpdate()
        {
        }

        public virtual void OnExit()
        {
        }

        public void Finish()
        {
            IsFinished = true;
        }
    }

    [Serializable]
    public abstract class Condition
    {
        public ICodeBehaviour Owner { get; internal set; }

        public virtual void OnEnter()
        {
        }

        public virtual void OnExit()
        {
        }

        public abstract bool Validate();
    }

    // Runs a state machine on its GameObject: enters the start state on Start (when enableOnStart),
    // updates the actions every frame and follows the first transition whose conditions validate.
    public class ICodeBehaviour : MonoBehaviour
    {
        public StateMachine stateMachine;
        public bool enableOnStart = true;

        public State ActiveState { get; private set; }
        public bool IsEnabled { get; private set; }

        void Start()
        {
            if (enableOnStart)
                EnableStateMachine();
        }

        public void EnableStateMachine()
        {
            if (IsEnabled || stateMachine == null)
                return;
            IsEnabled = true;
            State start = stateMachine.StartState;
            if (start == null && stateMachine.States.Count > 0)
                start = stateMachine.States[0];
            if (start != null)
                EnterState(start);
        }

        public void DisableStateMachine()
        {
            if (!IsEnabled)
                return;
            ExitState();
            IsEnabled = false;
        }

        void Update()
        {
            if (!IsEnabled || ActiveState == null)
                return;
            State state = ActiveState;
            foreach (StateAction action in state.Actions)
            {
                if (!action.IsFinished)
                    action.OnUpdate();
            }
            if (ActiveState != state)
                return;
            foreach (StateTransition transition in state.Transitions)
            {
                if (transition.ToState != null && transition.Conditions.TrueForAll(c => c.Validate()))
                {
                    ExitState();
                    EnterState(transition.ToState);
                    return;
                }
            }
        }

        void OnDestroy()
        {
            DisableStateMachine();
        }

        private void EnterState(State state)
        {
            ActiveState = state;
            foreach (StateTransition transition in state.Transitions)
            {
                foreach (Condition condition in transition.Conditions)
                {
                    condition.Owner = this;
                    condition.OnEnter();
                }
            }
            foreach (StateAction action in state.Actions)
                action.Enter(this);
        }

        private void ExitState()
        {
            State state = ActiveState;
            if (state == null)
                return;
            foreach (StateAction action in state.Actions)
                action.OnExit();
            foreach (StateTransition transition in state.Transitions)
            {
                foreach (Condition condition in transition.Conditions)
                    condition.OnExit();
            }
            ActiveState = null;
        }
    }

    public static class FsmUtility
    {
        // Adds a behaviour running the machine and starts it at once, as ICode does.
        public static ICodeBehaviour AddBehaviour(GameObject gameObject, StateMachine stateMachine)
        {
            ICodeBehaviour behaviour = gameObject.AddComponent<ICodeBehaviour>();
            behaviour.stateMachine = stateMachine;
            behaviour.EnableStateMachine();
            return behaviour;
        }
    }
}
