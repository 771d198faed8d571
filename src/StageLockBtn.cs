/*
 * Switches one stage lock between the locked and unlocked sprites and turns its tap collider on or
 * off. The sprite and collider are fetched in Awake, so calls must come after it.
 */
using UnityEngine;

public class StageLockBtn : MonoBehaviour {

    private UIButton btn;
    private UISprite sprite;
    private BoxCollider col;

    void Awake()
    {
        btn = GetComponent<UIButton>();
        sprite = GetComponent<UISprite>();
        col = GetComponent<BoxCollider>();
    }

    public void ChangeLockImage(bool isLock)
    {
        if(isLock)
        {
            sprite.spriteName = "stage_maplock";
        }
        else
        {
            sprite.spriteName = "stage_mapUnlock";
        }
    }

    public void EnableCollider(bool isEnable)
    {
        col.enabled = isEnable;
    }
}
