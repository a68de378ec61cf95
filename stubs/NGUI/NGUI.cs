// Stand-in for the NGUI kit, which no registry serves: only the members that src/ calls.
// Nothing is drawn; tweens set their end value at once, with no curves or durations.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UISlider : MonoBehaviour
{
    float sliderValue;
    public float value { get { return sliderValue; } set { sliderValue = Math.Clamp(value, 0f, 1f); } }
}

public class UIScrollView : MonoBehaviour
{
}

public class UIButton : MonoBehaviour
{
    // the button being clicked, set around a click
    public static UIButton current;
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target;

    // while enabled it moves its object to the target, then disables itself
    void Update()
    {
        transform.localPosition = target;
        enabled = false;
    }
}

public abstract class UITweener : MonoBehaviour
{
    public float delay;

    public void PlayForward()
    {
        play(true);
    }
    public void PlayReverse()
    {
        play(false);
    }
    protected abstract void play(bool forward);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void play(bool forward)
    {
        transform.localPosition = forward ? to : from;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from, to;

    protected override void play(bool forward)
    {
        transform.localScale = forward ? to : from;
    }
}

public class TweenAlpha : UITweener
{
    public float from, to, value;

    protected override void play(bool forward)
    {
        value = forward ? to : from;
    }
}
