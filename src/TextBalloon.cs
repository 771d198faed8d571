/*
 * Runs a looping speech balloon while this object is enabled. The loop idles while the player
 * object is inactive and fades the balloon in. It then repeatedly fades it out, picks a random
 * character line and shows it again after 8 or 9 seconds. OnDisable stops the loop and hides the
 * text and sprite.
 */
using UnityEngine;
using System.Collections;

public class TextBalloon : MonoBehaviour {
    public UILocalize uiLocal;

    public UISprite sprite1;

    public TweenAlpha alpha;

    void OnEnable()
    {
        StartCoroutine("ProcMent");
    }

    void OnDisable()
    {
        StopCoroutine("ProcMent");
        uiLocal.gameObject.SetActive(false);
        sprite1.enabled = false;
    }

    IEnumerator ProcMent()
    {
        while (true)
        {
            if (!GameManager.i.playerControl.gameObject.activeSelf)
            {
                yield return new WaitForSeconds(6);
                continue;
            }
            // Integer Random.Range excludes the top value, so this wait is 3 or 4 seconds.
            yield return new WaitForSeconds(Random.Range(3, 5));
            if (!uiLocal.enabled)
            {
                uiLocal.gameObject.SetActive(true);
                uiLocal.enabled = true;
                sprite1.enabled = true;
                alpha.PlayForward();
                yield return new WaitForSeconds(Random.Range(3, 5));
            }
            // r runs from 20 to 27. A 20 is replaced by the character index, and an index of 0 is
            // redrawn from 21 to 27, giving keys such as "Char23".
            int r = Random.Range(20, 28);
            if (r == 20)
            {
                r = GameManager.i.GetCharacterIndex();
                if (r == 0)
                    r = Random.Range(21, 28);
            }
            alpha.PlayReverse();
            yield return new WaitForSeconds(alpha.duration);
            uiLocal.key = "Char" + r;
            uiLocal.gameObject.SetActive(false);
            sprite1.enabled = false;
            yield return new WaitForSeconds(Random.Range(8, 10));
            alpha.PlayForward();
            sprite1.enabled = true;
            uiLocal.gameObject.SetActive(true);
        }
    }
}
