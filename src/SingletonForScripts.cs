/// <summary>
/// The same single instance rule as SingeltonBase, for the scene's own scripts (Refrences,
/// FadeInOut, AdsManager, QuestSystem...): Instance is the live T of the loaded scenes, else a new
/// GameObject holding a new T.
/// </summary>
public class SingletonForScripts<T> : SingeltonBase<T> where T : UnityEngine.MonoBehaviour
{
}
