// Stand-in for the NGUI widgets the game uses: UIWidget (colour and enabled), UILabel (text),
// UISprite (sprite name), UITexture (texture), UISlider (sliderValue clamped to 0..1),
// SpringPosition (moves localPosition to a target over time) and UIButtonActivate (a click sets
// its target active or inactive). They hold their values and draw nothing; the host prints the
// active ones. NGUI sends OnClick to the clicked object.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UISlider : MonoBehaviour
{
	float value = 1f;
	public float sliderValue { get => value; set => this.value = Mathf.Clamp01(value); }
}

public class SpringPosition : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = go.GetComponent<SpringPosition>() ?? go.AddComponent<SpringPosition>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		transform.localPosition = Vector3.Lerp(transform.localPosition, target, strength * Time.deltaTime);
		if ((transform.localPosition - target).sqrMagnitude < 0.0001f)
		{
			transform.localPosition = target;
			enabled = false;
		}
	}
}

public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick()
	{
		if (target != null) target.SetActive(state);
	}
}
