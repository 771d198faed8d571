using UnityEngine;

// A behaviour that is attached to a playable animations states.
public class ExitBehaviour : StateMachineBehaviour {
    /// <summary>
    /// Defaults to Action, so states that don't set a type still report as actions.
    /// </summary>
    public BehaviourType type = BehaviourType.Action;
    private GameObject obstacle;

    // Called when a transition ends and the state machine finishes evaluating this state.
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // Resolved lazily on first exit and cached; GetComponentInParent also checks the
        // animator's own object.
        if (obstacle == null) {
            Obstacle comp = animator.gameObject.GetComponentInParent<Obstacle>();
            obstacle = comp.gameObject;
        }
        // Reports the finished state type to the obstacle's BehaviourExit handler.
        obstacle.SendMessage("BehaviourExit", type);
    }
}
