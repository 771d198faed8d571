/*
 * Scrolls a cached material's texture vertically and swaps in materials from a 1-based list.
 */
using UnityEngine;

public class BackgroundControl : MonoBehaviour {
    public Material[] materials;

    public float changeRate = 1;

    private MeshRenderer rend;
    private Material mat;
    private float limit = 10;

    private void Awake() {
        rend = GetComponent<MeshRenderer>();
        // rend.material gives a per-renderer instance, so offset changes affect only this object.
        mat = rend.material;
    }

    public void Move(float moveAmount) {
        float newMoveAmount = mat.mainTextureOffset.y + moveAmount * changeRate;

        // The offset is clamped above at limit only, with no lower bound.
        if(newMoveAmount > limit) {
            newMoveAmount = limit;
        }

        mat.mainTextureOffset = new Vector2(0, newMoveAmount);
    }

    public void ChangeBackground(int stage) {
        if(stage-1 >= materials.Length) {
            return;
        }

        rend.material = materials[stage - 1];
        mat = rend.material;
    }
}
