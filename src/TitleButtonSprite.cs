/*
 * Sets the sprite name to the sprite's GameObject name plus "btn1" or "btn2", so an object named
 * "start" gets "startbtn1". It then resizes the sprite to its pixel size.
 */
using UnityEngine;

public class TitleButtonSprite : MonoBehaviour {
    public UISprite titleSprite;

    private string buttonName;
    public void SpriteChange1()
    {
        buttonName = titleSprite.name + "btn1";
        titleSprite.spriteName = buttonName;
        titleSprite.MakePixelPerfect();
    }

    public void SpriteChange2()
    {

        buttonName = titleSprite.name + "btn2";
        titleSprite.spriteName = buttonName;
        titleSprite.MakePixelPerfect();
    }
}
