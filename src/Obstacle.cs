using UnityEngine;

/// <summary>
/// Its animator's EnterBehaviour and ExitBehaviour report the states that begin and end here.
/// </summary>
public class Obstacle : MonoBehaviour {
    public BehaviourType state;

    public void BehaviourEnter(BehaviourType type)
    {
        state = type;
    }

    public void BehaviourExit(BehaviourType type)
    {
        if (state == type)
        {
            state = BehaviourType.Idle;
        }
    }
}
