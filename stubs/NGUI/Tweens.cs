// Stands in for NGUI's tweens and SpringPanel, played on unscaled time.
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
    public float duration = 1f;
    private float factor;
    private float direction = 1;

    /// <summary>Plays from where it stands toward its end; a tween plays while enabled.</summary>
    public void PlayForward() {
        direction = 1;
        enabled = true;
    }

    public void PlayReverse() {
        direction = -1;
        enabled = true;
    }

    public void ResetToBeginning() {
        factor = direction > 0 ? 0 : 1;
        OnUpdate(factor);
    }

    void Update() {
        factor = Mathf.Clamp01(factor + direction * Time.unscaledDeltaTime / duration);
        OnUpdate(factor);
        if (factor == (direction > 0 ? 1 : 0)) enabled = false;
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener {
    public float from = 1f;
    public float to = 1f;
    public float value = 1f;

    protected override void OnUpdate(float factor) {
        // In this stub only the value field changes, unlike NGUI's TweenAlpha, which also applies
        // the alpha to the widget or panel on its object.
        value = from + (to - from) * factor;
    }
}

public class TweenScale : UITweener {
    public Vector3 from = new Vector3(1, 1, 1);
    public Vector3 to = new Vector3(1, 1, 1);

    protected override void OnUpdate(float factor) {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}

public class TweenPosition : UITweener {
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor) {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}

/// <summary>Springs a panel's object toward a target, moving its clip offset the opposite way, until it is there.</summary>
public class SpringPanel : MonoBehaviour {
    public Vector3 target;
    public float strength = 10f;

    void Update() {
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Lerp(before, target, 1f - (float)System.Math.Exp(-strength * Time.unscaledDeltaTime));
        if ((after - target).magnitude < 0.01f) {
            after = target;
            enabled = false;
        }
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) {
            panel.clipOffset = new Vector2(panel.clipOffset.x - (after.x - before.x), panel.clipOffset.y - (after.y - before.y));
        }
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength) {
        SpringPanel sp = go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }
}
