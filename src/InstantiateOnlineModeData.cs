using UnityEngine;

public class InstantiateOnlineModeData : MonoBehaviour
{
    public static InstantiateOnlineModeData Instance;

    public Transform MovingCarsPathParent;
    public GameObject[] ragdollPrefabs;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// ragdollPrefabs holds one ragdoll per goat skin, indexed by goatIndex.
    /// </summary>
    public void InstantiateRagDoll(Vector3 position, Quaternion rotation, int goatIndex, int gunNo)
    {
        Instantiate(ragdollPrefabs[goatIndex], position, rotation);
    }
}
