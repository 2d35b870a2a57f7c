using UnityEngine.UI;

/// <summary>
/// Fades groups of texts and images together. The fades ignore the time scale, so they also run
/// behind a paused game.
/// </summary>
public class FadeInOut : SingletonForScripts<FadeInOut>
{
    /// <summary>
    /// Every non-null text and image goes to alpha over the given seconds; 0 seconds sets it at
    /// once.
    /// </summary>
    public void CrossFade(Text[] texts, Image[] images, float alpha, float seconds)
    {
        if (texts != null)
        {
            foreach (Text text in texts)
            {
                if (text)
                {
                    text.CrossFadeAlpha(alpha, seconds, true);
                }
            }
        }

        if (images != null)
        {
            foreach (Image image in images)
            {
                if (image)
                {
                    image.CrossFadeAlpha(alpha, seconds, true);
                }
            }
        }
    }
}
