using UnityEngine;

/// <summary>
/// Wrecks a car once per life: hit by a shot, the grappling hook or the goat. A parked car is
/// blackened and thrown, and is replaced by a new one from Refrences.Cars when that holds its
/// model. A moving car stops, explodes, vanishes and is put back on its path by
/// Refrences.RepositioningMovingCars.
/// </summary>
public class CarPhysics : MonoBehaviour
{
    public enum CarType
    {
        DestroyAble
    }

    public enum CarMotion
    {
        Static,
        MoveAble
    }

    public CarType carType;
    public CarMotion motion;
    public float pushForce = 10f;
    public float vanishDelay = 2f;

    public void DestroyShootingAttack(Collider collide, Transform attacker)
    {
        Wreck(attacker, false);
    }

    /// <summary>
    /// The hook pulls the car toward the attacker instead of pushing it away.
    /// </summary>
    public void DestroyGrappleAttack(Transform attacker)
    {
        if (Wreck(attacker, true) && GetComponent<CarControllerCartoon>())
            GetComponent<CarControllerCartoon>().isDestroyingThroughGrapple = true;
    }

    public void DestroyCar(Collider collide, Transform attacker)
    {
        Wreck(attacker, false);
    }

    public void EnableSound()
    {
        if (GetComponent<AudioSource>())
            GetComponent<AudioSource>().enabled = true;
    }

    /// <summary>
    /// Only a car still tagged "Car" or "MovingCar" is wrecked; the wreck is "Untagged", so later
    /// hits change nothing until a moving car comes back.
    /// </summary>
    bool Wreck(Transform attacker, bool pull)
    {
        if (!CompareTag("Car") && !CompareTag("MovingCar"))
            return false;

        CarControllerCartoon carController = GetComponent<CarControllerCartoon>();
        bool moving = motion == CarMotion.MoveAble || carController;
        gameObject.tag = "Untagged";

        if (GetComponent<MeshRenderer>() && GetComponent<MeshRenderer>().material)
            GetComponent<MeshRenderer>().material.color = new Color(0.15f, 0.15f, 0.15f);
        if (GetComponent<AudioSource>())
            GetComponent<AudioSource>().enabled = false;
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.HITSOUND);

        if (moving)
        {
            Instantiate(SingletonForScripts<Refrences>.Instance.simple_Explosion, transform.position, Quaternion.identity);
            Invoke("Vanish", vanishDelay);
            if (carController)
            {
                carController.isDead = true;
                carController.enabled = false;
                StartCoroutine(SingletonForScripts<Refrences>.Instance.RepositioningMovingCars(gameObject));
            }
        }
        else
        {
            Respawn();
            Rigidbody body = GetComponent<Rigidbody>();
            if (!body)
                body = gameObject.AddComponent<Rigidbody>();
            body.isKinematic = false;
            Vector3 direction = (transform.position - attacker.position).normalized;
            if (pull)
                direction = -direction;
            body.AddForce((direction + Vector3.up) * pushForce, ForceMode.Impulse);
        }

        int reward = moving ? Constants.Rewards.movingVehicle : Constants.Rewards.staticVehicle;
        SingletonForScripts<Refrences>.Instance.LevelCompleteCheckUp(reward);
        SingletonForScripts<QuestSystem>.Instance.CheckQuest("Car");
        SingeltonBase<EventHandler>.Instance.XpBarReward(reward);
        SingletonForScripts<Refrences>.Instance.DestroyObjectTextAndAnimation("Car Wrecked");
        return true;
    }

    /// <summary>
    /// Hides what Refrences.EnableMesh shows again: the root's mesh and box collider and every
    /// child.
    /// </summary>
    void Vanish()
    {
        if (GetComponent<MeshRenderer>())
            GetComponent<MeshRenderer>().enabled = false;
        if (GetComponent<BoxCollider>())
            GetComponent<BoxCollider>().enabled = false;
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).gameObject.SetActive(false);
    }

    /// <summary>
    /// The wreck goes after 30 s and a new car of the same model stands in its place 1 s later,
    /// from the Refrences.Cars prefab whose name starts this car's name.
    /// </summary>
    void Respawn()
    {
        GameObject[] cars = SingletonForScripts<Refrences>.Instance.Cars;
        if (cars == null)
            return;

        foreach (GameObject car in cars)
        {
            if (car && gameObject.name.StartsWith(car.name))
            {
                SingletonForScripts<Refrences>.Instance.StartCoroutine(SingletonForScripts<Refrences>.Instance.RepositioningOfObjects(transform.position, transform.rotation, car, Variables.GameObjectType.nonMoveableObjects));
                Destroy(gameObject, Constants.destroyTime);
                return;
            }
        }
    }
}
