// Stand-in for the NGUI widgets that the scripts use (UILabel, UIButton, UI2DSprite). Not NGUI.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UI2DSprite : MonoBehaviour
{
	public float fillAmount = 1;
}
