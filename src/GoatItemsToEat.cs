using UnityEngine;

/// <summary>
/// Something the goat can drink. While the player stands in its trigger, it is the HUD's
/// CurrentObjectToEat and the drink button shows.
/// </summary>
public class GoatItemsToEat : MonoBehaviour
{
    public void DisableObject()
    {
        gameObject.SetActive(false);
    }

    void OnTriggerEnter(Collider collide)
    {
        if (collide.CompareTag("Player"))
        {
            SingeltonBase<EventHandler>.Instance.CurrentObjectToEat = this;
            SingletonForScripts<Refrences>.Instance.DrinkButton.SetActive(true);
        }
    }

    void OnTriggerExit(Collider collide)
    {
        if (collide.CompareTag("Player") && SingeltonBase<EventHandler>.Instance.CurrentObjectToEat == this)
        {
            SingeltonBase<EventHandler>.Instance.CurrentObjectToEat = null;
            SingletonForScripts<Refrences>.Instance.DrinkButton.SetActive(false);
        }
    }
}
