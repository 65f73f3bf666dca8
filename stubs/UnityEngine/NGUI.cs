// Stand-in for NGUI: the widgets the game sets. On a scene object GetComponent gives a blank one; the host
// reads UILabel.text to show the screen and sets UIInput.value for typed input.
using UnityEngine;

public class UILabel : Behaviour
{
    public string text = string.Empty;
}

public class UIInput : Behaviour
{
    public string value = string.Empty;
}

public class UISprite : Behaviour
{
    public UIAtlas atlas;

    public string spriteName = string.Empty;

    public Color color = new Color(1f, 1f, 1f);

    public int width;

    public int height;

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }
}

public class UI2DSprite : Behaviour
{
    public Sprite sprite2D = new Sprite();
}

public class UIAtlas : Behaviour
{
}

public class UIRoot : Behaviour
{
}
