/*
 * Plays the first UI sound when NGUI sends this object an OnClick message and the trigger is set
 * to OnClick.
 */
using UnityEngine;

public class ToggleSound : MonoBehaviour {
    public enum Trigger
    {
        OnClick,
    }
    public Trigger trigger;
    public PlayUiSound sound;

    void OnClick()
    {
        if(trigger == Trigger.OnClick)
        {
            sound.UiSound1();
        }
    }
}
