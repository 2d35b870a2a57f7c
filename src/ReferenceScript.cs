using UnityEngine;

/// <summary>
/// Shared art for the popups (tag Referrer; also the Resources prefab "Referrer"): the sound and
/// music button sprites, found by name, and the effect played on a purchase.
/// </summary>
public class ReferenceScript : MonoBehaviour
{
    /// <summary>
    /// "sound-on", "sound-off", "music-on", "music-off".
    /// </summary>
    public Sprite[] sprites;

    public GameObject effect;

    /// <summary>
    /// The sprite of that name, null when there is none.
    /// </summary>
    public Sprite GetSprite(string spriteName)
    {
        if (sprites != null)
        {
            foreach (Sprite sprite in sprites)
            {
                if (sprite && sprite.name == spriteName)
                {
                    return sprite;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Plays the effect once: a copy that is removed after a second.
    /// </summary>
    public void InstantiateEffect()
    {
        if (effect)
        {
            Destroy(Instantiate(effect), 1f);
        }
    }
}
