// Stand-in for the UI toolkit (NGUI): widgets that hold what the screen shows (labels, textures,
// sprites) and tweens that animate them. A tween rests at `from` (factor 0); PlayForward moves it toward
// `to` over `duration` seconds of real time, PlayReverse back toward `from`, Toggle turns the direction.
using AnimationOrTween;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = new Color(1, 1, 1, 1);
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UITexture : UIWidget { }

public class UISprite : UIWidget { }

public abstract class UITweener : MonoBehaviour
{
    public float duration = 0.5f;
    public float factor;
    public Direction direction = Direction.Reverse;
    bool playing;

    public void PlayForward() => Play(Direction.Forward);
    public void PlayReverse() => Play(Direction.Reverse);
    public void Toggle() => Play((Direction)(-(int)direction));

    void Play(Direction towards)
    {
        direction = towards;
        playing = true;
    }

    void Update()
    {
        if (!playing) return;
        factor = System.Math.Clamp(factor + (int)direction * Time.unscaledDeltaTime / duration, 0, 1);
        Apply(factor);
        playing = factor > 0 && factor < 1;
    }

    protected abstract void Apply(float f);
}

public class TweenScale : UITweener
{
    public Vector3 from, to = new Vector3(1, 1, 1);
    protected override void Apply(float f) => transform.localScale = Vector3.Lerp(from, to, f);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Apply(float f) => transform.position = Vector3.Lerp(from, to, f);
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void Apply(float f) => transform.localEulerAngles = Vector3.Lerp(from, to, f);
}

public class TweenAlpha : UITweener
{
    public float from = 1, to;
    protected override void Apply(float f) => GetComponent<UIWidget>().color.a = Mathf.Lerp(from, to, f);
}

public class TweenColor : UITweener
{
    public Color from = new Color(1, 1, 1, 1), to = new Color(1, 1, 1, 1);
    protected override void Apply(float f) =>
        GetComponent<UIWidget>().color = new Color(Mathf.Lerp(from.r, to.r, f), Mathf.Lerp(from.g, to.g, f), Mathf.Lerp(from.b, to.b, f), Mathf.Lerp(from.a, to.a, f));
}
