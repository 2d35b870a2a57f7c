// Stand-in for the Unity engine's UI (not the engine itself): UnityEngine.UI graphics and controls,
// CanvasGroup, RectTransform and Canvas. Nothing is drawn; the components keep their values.
// CrossFadeAlpha sets color.a (at once, or once its time has passed).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>The transform of a UI object. anchoredPosition is localPosition's x and y here.</summary>
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get => new Vector2(localPos.x, localPos.y); set => localPos = new Vector3(value.x, value.y, localPos.z); }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : EventSystems.UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;

        internal class Fade { public Graphic g; public float alpha; public double due; public bool unscaled; }
        internal static readonly List<Fade> fades = new List<Fade>();

        /// <summary>Sets color.a to alpha at once when duration &lt;= 0, else once duration (unscaled or scaled time) has passed; a later call replaces a pending one.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fades.RemoveAll(f => ReferenceEquals(f.g, this));
            if (duration <= 0) { SetAlpha(alpha); return; }
            fades.Add(new Fade { g = this, alpha = alpha, unscaled = ignoreTimeScale, due = (ignoreTimeScale ? EngineLoop.unscaledTime : EngineLoop.time) + duration });
        }
        void SetAlpha(float a) { var c = color; c.a = a; color = c; }

        internal static void AdvanceFades()
        {
            foreach (var f in fades.ToArray())
            {
                if (f.g.destroyed) { fades.Remove(f); continue; }
                if ((f.unscaled ? EngineLoop.unscaledTime : EngineLoop.time) + EngineLoop.Eps >= f.due) { fades.Remove(f); f.g.SetAlpha(f.alpha); }
            }
        }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
    }

    public class Image : Graphic
    {
        float fill = 1f;
        public Sprite sprite { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Selectable : EventSystems.UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable { }

    public class Scrollbar : Selectable { }
}
