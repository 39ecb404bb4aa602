// Stand-ins for NGUI's widget and panel components (the NGUI UI library is not available here). Nothing
// is drawn: each keeps the values the game sets and reads back.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
}

public class UISlicedSprite : UISprite
{
}

public class UIPanel : MonoBehaviour
{
}

public class UIImageButton : MonoBehaviour
{
}

public class UISpriteAnimation : MonoBehaviour
{
}
