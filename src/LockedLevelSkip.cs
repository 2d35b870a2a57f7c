using UnityEngine;

/// <summary>
/// Drives the locked-level popup. It fades in and unlocks the level either by rewarded video or by
/// currency. If the ad fails, it swaps to a fail panel until that panel is dismissed.
/// </summary>
public class LockedLevelSkip : MonoBehaviour
{
    [SerializeField] private GameObject unlockPanel;
    [SerializeField] private GameObject adFailPanel;
    private CanvasGroup cg;

    void Awake()
    {
        MenuManager.Avaliable = true;
        cg = GetComponent<CanvasGroup>();
        adFailPanel.SetActive(false);
    }

    private void Update()
    {
        // Eases alpha toward 1 by a share of the remaining gap each frame. At 60 fps,
        // Time.deltaTime * 4 is about 0.067, so alpha rises quickly at first and then slows.
        cg.alpha = Mathf.Lerp(cg.alpha, 1, Time.deltaTime * 4);
    }

    public void OnBtnCancel()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
        MenuManager.Avaliable = true;
        Destroy(this.gameObject);
    }

    public void OnBtnWatchVideo()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        // The flag is set before the video is shown, so whatever handles the reward can tell that
        // this button started it.
        Variables.isLevelUnlockBtnFreeSource = true;
        SingletonForScripts<AdsManager>.Instance.ShowRewardedVideo();
    }

    public void OnBtnUnlockLevel()
    {
        MenuManager.Avaliable = true;
        SingletonForScripts<RewardManager>.Instance.CurrencyBasedUnlockLevel();
    }

    /// <summary>
    /// Swaps the two panels so that only the fail message shows, and OnAdFailBtnOk swaps them back.
    /// </summary>
    public void DisplayAdFailPanel()
    {
        unlockPanel.SetActive(false);
        adFailPanel.SetActive(true);
    }

    public void OnAdFailBtnOk()
    {
        unlockPanel.SetActive(true);
        adFailPanel.SetActive(false);
    }
}
