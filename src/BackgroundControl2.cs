/*
 * Loads a background sprite from Resources by index: idx 3 with nextIdx 4 loads "Images/bg3-4",
 * and nextIdx 0 loads "Images/bg3".
 */
using UnityEngine;

public class BackgroundControl2 : MonoBehaviour {
    private SpriteRenderer spriteRend;

    private void Awake() {
        spriteRend = GetComponent<SpriteRenderer>();
    }

    public void ChageBackground(int idx, int nextIdx) {
        string backgroundName = "Images/bg" + idx;
        if (nextIdx > 0) {
            backgroundName += "-" + nextIdx;
        }
        // A missing resource leaves the sprite null.
        spriteRend.sprite = Resources.Load(backgroundName, typeof(Sprite)) as Sprite;
    }
}
