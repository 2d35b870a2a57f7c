/*
 * Runs a menu skin picker in which each button index picks a material from allMaterials and shows
 * the matching one of five children under the goat head. Owned skins (true in
 * UserPrefs.playerTextures) are applied and stored in Variables, while locked ones are only
 * previewed and open the unlock menu, which offers a rewarded video or a purchase. A store
 * purchase event refreshes the lock icons. Start reapplies the stored choice and, outside
 * multiplayer mode, destroys any Photon room, settings and player info objects it finds.
 */
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using Random = UnityEngine.Random;

public class PlayerChoiceHandler : MonoBehaviour
{
    /// <summary>
    /// Indexed in step with UserPrefs.playerTextures, so it needs at least as many entries as that
    /// array or UpdateTextureButtons throws.
    /// </summary>
    public Image[] videoAdImages;
    public Button[] textureButtons;
    /// <summary>
    /// Uses the same index as playerTextures and the goat head children, so index 2 means material
    /// 2 and head child 2.
    /// </summary>
    public Material[] allMaterials;
    public GameObject textureVideoAdMenu;
    public Transform goatHead;
    public GameObject PlayButton;
    public GameObject PurchaseAll;
    [HideInInspector]
    public int tempIndex;
    private Transform player;
    /// <summary>
    /// Taken in Start from the MenuPlayerController on the player's first child, so Textures and
    /// ApplyTemporaryTexture need Start to have run.
    /// </summary>
    private Transform GoatHead;
    private SkinnedMeshRenderer playerRenderer;
    private Transform mainCamera;

    private void Awake()
    {
        // The scene needs an object tagged MenuPlayers, otherwise reading transform from the null
        // result throws.
        player = GameObject.FindWithTag("MenuPlayers").transform;
        playerRenderer = player.GetComponentInChildren<SkinnedMeshRenderer>();
        mainCamera = Camera.main.transform;
        // The unlock menu starts hidden and opens only when a locked skin is picked.
        textureVideoAdMenu.SetActive(false);
        // This runs in Awake, before Start calls UserPrefs.Load, so it shows whatever UserPrefs
        // holds at that moment.
        UpdateTextureButtons();
    }
    void OnEnable()
    {
        // The event is static, so pairing this with the removal in OnDisable keeps a disabled or
        // destroyed menu from receiving purchase callbacks.
        StoreManager.onPurchaseSucceededEvent += StoreManager_onPurchaseSucceededEvent;
    }
    void OnDisable()
    {
        StoreManager.onPurchaseSucceededEvent -= StoreManager_onPurchaseSucceededEvent;
    }
    void StoreManager_onPurchaseSucceededEvent(Prime31.GooglePurchase purchase)
    {
        // Refresh the lock icons and close the unlock menu: the bought skins need no unlocking.
        UpdateTextureButtons();
        textureVideoAdMenu.SetActive(false);
    }

    private void Start()
    {
        // Load runs before Textures reads playerTextures below.
        UserPrefs.Load();
        playerRenderer.material = allMaterials[Variables.selectedTextureIndex];
        GoatHead = player.transform.GetChild(0).GetComponent<MenuPlayerController>().Goathead;
        // Goes through the full pick path, so it also plays the click sound, and a stored index
        // that is locked opens the unlock menu.
        Textures(Variables.GoatMaskNumber);

        PhotonRoom room = FindObjectOfType<PhotonRoom>();
        MultiplayerSetting settings = FindObjectOfType<MultiplayerSetting>();
        PlayerInfo info = FindObjectOfType<PlayerInfo>();

        // In single-player mode the multiplayer helpers are removed from the scene.
        if (!UserPrefs.isMultiplayerMode)
        {
            if (room)
            {
                Destroy(room.gameObject);
            }
            if (settings)
            {
                Destroy(settings.gameObject);
            }
            if (info)
            {
                Destroy(info.gameObject);
            }
        }
    }

    private void FixedUpdate()
    {
    }

    public void UpdateTextureButtons()
    {
        // PlayButton and PurchaseAll are set on each pass, so the last index decides them: with
        // {true, false, true}, pass 2 leaves PlayButton on even though skin 1 is locked.
        for (int i = 0; i < UserPrefs.playerTextures.Length; i++)
        {
            if (UserPrefs.playerTextures[i])
            {
                videoAdImages[i].enabled = false;
                PlayButton.SetActive(true);
                PurchaseAll.SetActive(false);
            }
            else
            {
                videoAdImages[i].enabled = true;
                PlayButton.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Applies the material for Variables.selectedTextureIndex, which Textures sets only for owned
    /// skins; the goat head children are left as they are.
    /// </summary>
    public void AssignTextureAfterRewardedAd()
    {
        textureVideoAdMenu.SetActive(false);
        PlayButton.SetActive(true);
        playerRenderer.material = allMaterials[Variables.selectedTextureIndex];
    }

    public void Textures(int index)
    {
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        tempIndex = index;
        // Owned skins become the stored selection; locked ones go to the else branch and leave
        // Variables untouched.
        if (UserPrefs.playerTextures[index])
        {
            Variables.selectedTextureIndex = index;
            playerRenderer.material = allMaterials[index];
            Variables.GoatMaskNumber = index;

            // Exactly one of the five head children is active afterwards; an index outside 0 to 4
            // leaves them unchanged while the material still changes.
            switch (Variables.GoatMaskNumber)
            {
                case 0:
                    GoatHead.GetChild(0).gameObject.SetActive(true);
                    GoatHead.GetChild(1).gameObject.SetActive(false);
                    GoatHead.GetChild(2).gameObject.SetActive(false);
                    GoatHead.GetChild(3).gameObject.SetActive(false);
                    GoatHead.GetChild(4).gameObject.SetActive(false);
                    break;
                case 1:
                    GoatHead.GetChild(1).gameObject.SetActive(true);
                    GoatHead.GetChild(0).gameObject.SetActive(false);
                    GoatHead.GetChild(2).gameObject.SetActive(false);
                    GoatHead.GetChild(3).gameObject.SetActive(false);
                    GoatHead.GetChild(4).gameObject.SetActive(false);
                    break;
                case 2:
                    GoatHead.GetChild(2).gameObject.SetActive(true);
                    GoatHead.GetChild(0).gameObject.SetActive(false);
                    GoatHead.GetChild(1).gameObject.SetActive(false);
                    GoatHead.GetChild(3).gameObject.SetActive(false);
                    GoatHead.GetChild(4).gameObject.SetActive(false);
                    break;
                case 3:
                    GoatHead.GetChild(3).gameObject.SetActive(true);
                    GoatHead.GetChild(0).gameObject.SetActive(false);
                    GoatHead.GetChild(1).gameObject.SetActive(false);
                    GoatHead.GetChild(2).gameObject.SetActive(false);
                    GoatHead.GetChild(4).gameObject.SetActive(false);
                    break;
                case 4:
                    GoatHead.GetChild(4).gameObject.SetActive(true);
                    GoatHead.GetChild(0).gameObject.SetActive(false);
                    GoatHead.GetChild(1).gameObject.SetActive(false);
                    GoatHead.GetChild(2).gameObject.SetActive(false);
                    GoatHead.GetChild(3).gameObject.SetActive(false);
                    break;
            }
            textureVideoAdMenu.SetActive(false);
            PlayButton.SetActive(true);
            PurchaseAll.SetActive(false);
        }
        else
        {
            // The locked skin is shown on the model as a preview, and Play is hidden until it is
            // unlocked.
            textureVideoAdMenu.SetActive(true);
            PlayButton.SetActive(false);
            ApplyTemporaryTexture(index);
            PurchaseAll.SetActive(true);
        }
    }
    /// <summary>
    /// Flags are set before the ad is shown; isTextureUnlockBtnSource marks the ad as requested
    /// from the skin unlock menu.
    /// </summary>
    public void VideoAddButton()
    {
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        MenuManager.Avaliable = true;
        GameManager.Instance.SetVideoAdVariables();
        Variables.isTextureUnlockBtnSource = true;
        GAManager.Instance.LogDesignEvent("Rewarded Ad:Request");
        AdsManager.Instance.ShowRewardedVideo();
    }
    /// <summary>
    /// Only hides the menu, so a previewed locked skin stays on the model until another skin is
    /// picked.
    /// </summary>
    public void CancalButton()
    {
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        textureVideoAdMenu.SetActive(false);
    }

    /// <summary>
    /// Changes only the visible material and head child, without touching Variables or ownership,
    /// which lets Textures preview locked skins; an index past allMaterials throws.
    /// </summary>
    public void ApplyTemporaryTexture(int index)
    {
        playerRenderer.material = allMaterials[index];
        switch (index)
        {
            case 0:
                GoatHead.GetChild(0).gameObject.SetActive(true);
                GoatHead.GetChild(1).gameObject.SetActive(false);
                GoatHead.GetChild(2).gameObject.SetActive(false);
                GoatHead.GetChild(3).gameObject.SetActive(false);
                GoatHead.GetChild(4).gameObject.SetActive(false);
                break;
            case 1:
                GoatHead.GetChild(1).gameObject.SetActive(true);
                GoatHead.GetChild(0).gameObject.SetActive(false);
                GoatHead.GetChild(2).gameObject.SetActive(false);
                GoatHead.GetChild(3).gameObject.SetActive(false);
                GoatHead.GetChild(4).gameObject.SetActive(false);
                break;
            case 2:
                GoatHead.GetChild(2).gameObject.SetActive(true);
                GoatHead.GetChild(0).gameObject.SetActive(false);
                GoatHead.GetChild(1).gameObject.SetActive(false);
                GoatHead.GetChild(3).gameObject.SetActive(false);
                GoatHead.GetChild(4).gameObject.SetActive(false);
                break;
            case 3:
                GoatHead.GetChild(3).gameObject.SetActive(true);
                GoatHead.GetChild(0).gameObject.SetActive(false);
                GoatHead.GetChild(1).gameObject.SetActive(false);
                GoatHead.GetChild(2).gameObject.SetActive(false);
                GoatHead.GetChild(4).gameObject.SetActive(false);
                break;
            case 4:
                GoatHead.GetChild(4).gameObject.SetActive(true);
                GoatHead.GetChild(0).gameObject.SetActive(false);
                GoatHead.GetChild(1).gameObject.SetActive(false);
                GoatHead.GetChild(2).gameObject.SetActive(false);
                GoatHead.GetChild(3).gameObject.SetActive(false);
                break;
        }
    }
}
