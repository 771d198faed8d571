// Stands in for NGUI's widgets and input: labels, sprites, panels, sliders, buttons, toggles and event delegates.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UILabel : MonoBehaviour {
    public string text;
}

public class UISprite : MonoBehaviour {
    public string spriteName;

    /// <summary>With no atlas here, the size stays as it is.</summary>
    public void MakePixelPerfect() {
    }
}

public class UIPanel : MonoBehaviour {
    public Vector2 clipOffset;
}

public class UISlider : MonoBehaviour {
    private float sliderValue;

    public float value {
        get { return sliderValue; }
        set { sliderValue = Mathf.Clamp01(value); }
    }
}

public class EventDelegate {
    private readonly MonoBehaviour target;
    private readonly string methodName;

    public EventDelegate(MonoBehaviour target, string methodName) {
        this.target = target;
        this.methodName = methodName;
    }

    public void Execute() {
        if (!target.Call(methodName)) Debug.LogError("EventDelegate: " + target.GetType() + " has no method " + methodName);
    }

    public static void Execute(List<EventDelegate> list) {
        foreach (EventDelegate del in list.ToArray()) del.Execute();
    }
}

public class UIButton : MonoBehaviour {
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>Enabled, and its collider, if any, on; setting it switches the collider.</summary>
    public bool isEnabled {
        get {
            BoxCollider col = GetComponent<BoxCollider>();
            return enabled && (col == null || col.enabled);
        }
        set {
            BoxCollider col = GetComponent<BoxCollider>();
            if (col != null) col.enabled = value;
            else enabled = value;
        }
    }

    void OnClick() {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}

public class UIToggle : MonoBehaviour {
    /// <summary>The toggle whose onChange is running.</summary>
    public static UIToggle current;

    public List<EventDelegate> onChange = new List<EventDelegate>();
    /// <summary>0: in no group. Of a group, one toggle at most is on.</summary>
    public int group;
    private bool isActive;

    public bool value {
        get { return isActive; }
        set { Set(value); }
    }

    public void Set(bool state) {
        if (isActive == state) return;
        isActive = state;
        if (state && group != 0) {
            foreach (UIToggle other in Host.Behaviours().OfType<UIToggle>()) {
                if (other != this && other.group == group) other.Set(false);
            }
        }
        UIToggle previous = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = previous;
    }

    /// <summary>A tap needs the collider, if any, on; a grouped toggle that is on stays on.</summary>
    void OnClick() {
        BoxCollider col = GetComponent<BoxCollider>();
        if (enabled && (col == null || col.enabled) && !(value && group != 0)) value = !value;
    }
}
