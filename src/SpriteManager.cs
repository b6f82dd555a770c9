using System.Collections.Generic;

/// <summary>
/// The batched sprite renderer: the sprites it draws.
/// </summary>
public class SpriteManager
{
    public readonly List<Sprite> Sprites = new List<Sprite>();

    public void AddSprite(Sprite sprite)
    {
        Sprites.Add(sprite);
    }

    public void RemoveSprite(Sprite sprite)
    {
        Sprites.Remove(sprite);
    }
}
