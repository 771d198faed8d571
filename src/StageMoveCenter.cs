using UnityEngine;

public class StageMoveCenter : MonoBehaviour {
    // The map's scroll panel; the stage buttons are its children.
    public GameObject panel;

    public void MoveCenter()
    {
        int stage = GameManager.i.stageManager.currentStage;
        if (stage > 600)
        {
            stage = (stage - 601) * 10;
        }
        // Springs the panel so that the current stage's button comes to the middle.
        float y = GameManager.i.stageBtn.stages[stage].transform.localPosition.y;
        SpringPanel.Begin(panel, new Vector3(panel.transform.localPosition.x, -y, 0), 10f);
    }
}
