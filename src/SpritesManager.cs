/*
 * Hands out sprites through one shared instance, made on first use, which loads each name from
 * Resources under Sprites/ on its first request and keeps it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads sprites by name from Resources/Sprites and keeps each one loaded.
/// </summary>
public class SpritesManager
{
    static SpritesManager instance = null;

    public static SpritesManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SpritesManager();
            }
            return instance;
        }
    }

    Dictionary<string, Sprite> m_sprites = new Dictionary<string, Sprite>();

    public Sprite GetSprite(string name)
    {
        // Each name loads once; later calls return the stored result, null included, and a null
        // name throws.
        if (!m_sprites.ContainsKey(name))
        {
            m_sprites[name] = Resources.Load<Sprite>("Sprites/" + name);
        }
        return m_sprites[name];
    }

    public static Sprite GetSprite_Static(string name)
    {
        return Instance.GetSprite(name);
    }
}
