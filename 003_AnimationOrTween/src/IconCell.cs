/// <summary>
/// A reward shown by picture for the get-items window (13), e.g. a hero, an outfit or a privilege.
/// A null atlas keeps the cell's own atlas.
/// </summary>
public class IconCell
{
    public string Sprite;
    public string Text;
    public int Num = 1;
    public UIAtlas Atlas;
    public int Color = 1;

    public IconCell(string sprite, string text)
    {
        Sprite = sprite;
        Text = text;
    }

    public IconCell(string sprite, string name, int num, UIAtlas atlas, int color)
    {
        Sprite = sprite;
        Text = name;
        Num = num;
        Atlas = atlas;
        Color = color;
    }
}
