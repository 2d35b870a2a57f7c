/*
 * At start, puts the material chosen by Variables.selectedTextureIndex on the player's mesh and
 * switches on the GoatHead child chosen by Variables.GoatMaskNumber.
 */
using UnityEngine;

public class PlayerSpawner : MonoBehaviour
{
    public Material[] allMaterials;
    public SkinnedMeshRenderer _renderer;
    public Transform GoatHead;

    void Start()
    {
        playerSetup();
    }

    private void playerSetup()
    {
        // selectedTextureIndex must be a valid index into allMaterials.
        _renderer.material = allMaterials[Variables.selectedTextureIndex];

        // Values 0 to 4 switch on the child at that same index, so 2 shows the third child. Any
        // other value leaves every child unchanged.
        switch (Variables.GoatMaskNumber)
        {
            case 0:
                GoatHead.GetChild(0).gameObject.SetActive(true);
                break;
            case 1:
                GoatHead.GetChild(1).gameObject.SetActive(true);
                break;
            case 2:
                GoatHead.GetChild(2).gameObject.SetActive(true);
                break;
            case 3:
                GoatHead.GetChild(3).gameObject.SetActive(true);
                break;
            case 4:
                GoatHead.GetChild(4).gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }
}
