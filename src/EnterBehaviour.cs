using UnityEngine;

// A behaviour that is attached to a playable animations states.
public class EnterBehaviour : StateMachineBehaviour {
    public BehaviourType type;
    private GameObject obstacle;

    // Called when a transition starts and the state machine starts to evaluate this state.
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // The Obstacle lookup runs once and is cached, since this behaviour instance stays with
        // its state machine.
        if (obstacle == null) {
            Obstacle comp = animator.gameObject.GetComponentInParent<Obstacle>();
            obstacle = comp.gameObject;
        }
        // SendMessage reaches any BehaviourEnter method on the obstacle object, passing which
        // state type began.
        obstacle.SendMessage("BehaviourEnter", type);
    }
}
