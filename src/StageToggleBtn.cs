/*
 * One stage button on the select map. It shows an on or off sprite with a matching collider,
 * displays earned stars, and forwards its toggle changes to GameManager's ToggleStage.
 */
using UnityEngine;

public class StageToggleBtn : MonoBehaviour {

    public GameObject[] stars;
    public int stageNumber;

    private UISprite btnSprite;
    private BoxCollider btnCol;
    private UIToggle stageBtn;

    void Awake()
    {
        btnSprite = GetComponent<UISprite>();
        btnCol = GetComponent<BoxCollider>();

        stageBtn = GetComponent<UIToggle>();
        // Registering here in Awake requires GameManager.i to exist already.
        EventDelegate ed = new EventDelegate(GameManager.i, "ToggleStage");
        stageBtn.onChange.Add(ed);
    }

    public void OnStageBtn()
    {
        btnSprite.spriteName = "stage_btn2";
        btnCol.enabled = true;
    }

    public void OffStageBtn()
    {
        btnSprite.spriteName = "stage_btn1";
        btnCol.enabled = false;
    }

    /// <summary>
    /// All stars are cleared first, so a lower count replaces a higher one. A num larger than the
    /// number of star objects would index out of range.
    /// </summary>
    public void StageGetStar(int num)
    {
        for(int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(false);
        }

        
        for(int i = 0; i < num; i++)
        {
            stars[i].SetActive(true);
        }
    }

    public void SetToggle(bool isToggle)
    {
        stageBtn.Set(isToggle);
    }
}
