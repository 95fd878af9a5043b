// Stand-in for NGUI (widgets): UIWidget with color and alpha, UILabel, UISprite and UI2DSprite hold what the game shows.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

public class UILabel : UIWidget
{
    public string text = "";
    public bool applyGradient = true;

    // Resizes with its text: 10 px per character.
    public int width
    {
        get { return (text ?? "").Length * 10; }
    }
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    public float fillAmount = 1f;
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
}
