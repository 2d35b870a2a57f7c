using UnityEngine;

/// <summary>
/// On the main menu (tag MainMenu): its career, free, killer and settings buttons. An unlocked mode
/// goes on to the next menu; a locked one opens the video offer, and isFree tells which mode that
/// offer is for, free mode when true, killer mode when false.
/// </summary>
public class ModeSelectionListner : MonoBehaviour
{
    public bool isFree;

    public void onBtnClick(GameObject sender)
    {
        if (sender.name.Equals("btn_Career"))
        {
            ChooseMode(Variables.ModeType.CAREERMODE, true);
        }
        else if (sender.name.Equals("btn_Free"))
        {
            ChooseMode(Variables.ModeType.FREEMODE, Variables.freeModeEnabled);
        }
        else if (sender.name.Equals("btn_Killer"))
        {
            ChooseMode(Variables.ModeType.KILLERMODE, Variables.killerModeEnabled);
        }
        else if (sender.name.Equals("btn_Settings"))
        {
            Instantiate(Resources.Load("uGUIMenus/LevelSettings"));
        }
    }

    private void ChooseMode(Variables.ModeType mode, bool unlocked)
    {
        if (unlocked)
        {
            Variables.currentModeType = mode;
            SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
        }
        else
        {
            isFree = mode == Variables.ModeType.FREEMODE;
            Instantiate(Resources.Load("uGUIMenus/VideoAd"));
        }
    }
}
