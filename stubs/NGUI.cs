// Stand-in for the NGUI UI kit (global namespace): widgets and panels keep their text, colour and alpha
// for the host to show (a panel's alpha hides what is under it); tweens play forward and back and run
// their onFinished delegates when a play ends; a button runs its onClick delegates on the OnClick message.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public override float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public float fillAmount = 1;
}

public class UI2DSprite : UIWidget { }

public class UIPanel : UIRect
{
	float panelAlpha = 1;
	public override float alpha { get { return panelAlpha; } set { panelAlpha = Mathf.Clamp01(value); } }
}

/// <summary>A method of a behaviour, called by name.</summary>
public class EventDelegate
{
	MonoBehaviour target;
	string methodName;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute()
	{
		if (!Engine.Call(target, methodName))
			Debug.LogError("EventDelegate: " + target.GetType().Name + " has no method " + methodName);
	}
}

/// <summary>Plays while enabled, from 0 to 1 forward or back from 1 to 0; the ends disable it and run
/// onFinished.</summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 0.5f;
	public float tweenFactor;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float direction = 1;

	public void PlayForward() { Play(1); }
	public void PlayReverse() { Play(-1); }

	void Play(float playDirection)
	{
		direction = playDirection;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		tweenFactor = direction > 0 ? 0 : 1;
		OnUpdate(tweenFactor);
	}

	void Update()
	{
		tweenFactor = Mathf.Clamp01(tweenFactor + direction * Time.deltaTime / duration);
		OnUpdate(tweenFactor);
		if (tweenFactor == (direction > 0 ? 1 : 0))
		{
			enabled = false;
			foreach (var finished in onFinished.ToArray())
				finished.Execute();
		}
	}

	protected abstract void OnUpdate(float factor);
}

/// <summary>The alpha of the panel or widget on its object.</summary>
public class TweenAlpha : UITweener
{
	public float from, to = 1;
	protected override void OnUpdate(float factor) { GetComponent<UIRect>().alpha = Mathf.Lerp(from, to, factor); }
}

public class TweenScale : UITweener
{
	public Vector3 from = new Vector3(1, 1, 1), to = new Vector3(1, 1, 1);
	protected override void OnUpdate(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
}

/// <summary>The colour of the widget on its object.</summary>
public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
	protected override void OnUpdate(float factor) { GetComponent<UIWidget>().color = Color.Lerp(from, to, factor); }
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		foreach (var click in onClick.ToArray())
			click.Execute();
	}
}
