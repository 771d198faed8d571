/*
 * Base component whose OnPress hook does nothing unless overridden.
 */
using UnityEngine;

public class BasePlayer : MonoBehaviour {
    public virtual void OnPress(bool isPress) {
    }
}
