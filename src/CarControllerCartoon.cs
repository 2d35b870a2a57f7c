/*
 * Drives a car object around a loop of waypoints. Start finds a path parent from the number in the
 * object's name when none is assigned, collects its points and picks a random speed. Each frame
 * only the instance whose PhotonView is owned locally moves the car forward and steers toward the
 * current point. Coming within 2 units advances the index, wrapping to 0, and multiplayer sends it
 * to other clients by RPC.
 */
using System;
using UnityEngine;
using Photon.Pun;

public class CarControllerCartoon : MonoBehaviour
{
	public Transform carPathParent;

    public int pathIndex;

    [HideInInspector]
    public Transform[] path;

    [HideInInspector]
    public int saveStartIndex ;

	[HideInInspector]
    public bool isDead;

    [HideInInspector]
    public bool isDestroyingThroughGrapple;

    private Vector3 toNextPoint;
    private Quaternion LookTowardNextPoint;
    private float turnSpeed;
    private float MoveSpeed;
    private Collider _col;
    private Collider col
    {
        get
        {
            if(_col == null)
            {
                _col = GetComponent<Collider>();
            }
            return _col;
        }
    }
    public int carPathIndex;
    private PhotonView PV;

	private void Start()
	{
		// A name such as "CarPath3(Clone)" becomes "3"; int.Parse throws if anything other than
		// digits remains.
		string _numberString = name.Replace("CarPath", string.Empty);
		_numberString = _numberString.Replace ("(Clone)", string.Empty);
		carPathIndex = int.Parse (_numberString);

		if(carPathParent == null)
			carPathParent = FindObjectOfType<InstantiateOnlineModeData> ().MovingCarsPathParent.GetChild (carPathIndex);

		PV = GetComponent<PhotonView> ();
		path = SingletonForScripts<Refrences> .Instance.GetPoints (carPathParent,path);
		isDestroyingThroughGrapple = false;
		turnSpeed = 12;

		// The int overload excludes the maximum, so the speed is a whole number from 3 to 9.
		MoveSpeed = UnityEngine.Random.Range (3, 10);

		saveStartIndex = pathIndex;
	}

	void Update ()
    {
		if(PV.IsMine)
		{
			Movement();
			Rotation();
		}
    }
    private void Rotation()
    {
        if (Vector3.Distance(transform.position, path[pathIndex].position) < 2.0f)
        {
			pathIndex++;
            if (pathIndex >= path.Length)
            {
                pathIndex = 0;
            }
            if(UserPrefs.isMultiplayerMode)
            	PV.RPC ("UpdatePathIndex",RpcTarget.Others,pathIndex);
            else
            	UpdatePathIndex(pathIndex);
        }

        toNextPoint = path[pathIndex].position -this.transform.position;
        LookTowardNextPoint = Quaternion.LookRotation(toNextPoint);
        // Zeroing x and z keeps mainly the turn about the vertical axis, so the car neither
        // pitches nor rolls toward the point.
        LookTowardNextPoint.x = 0;
        LookTowardNextPoint.z = 0;
        // At 60 fps the factor is about 0.2, closing roughly a fifth of the remaining turn each
        // frame.
        transform.rotation = Quaternion.Lerp(this.transform.rotation, LookTowardNextPoint, Time.deltaTime * turnSpeed);
    }

    [PunRPC]
    private void UpdatePathIndex(int index)
    {
        pathIndex = index;
    }

    private void Movement()
    {
        // Moves along the current facing, so the turning done in Rotation steers the car along the
        // path.
        this.transform.position += this.transform.forward * MoveSpeed * Time.deltaTime;
    }
    private void OnCollisionEnter(Collision collide)
    {
        if(!collide.gameObject.CompareTag("ground")
            &&!collide.gameObject.CompareTag("Player")
            && !collide.gameObject.CompareTag("Jeep")
            && !collide.gameObject.CompareTag("Tractor"))
        
        {
            if(collide.gameObject.GetComponent<Collider>().enabled == true)
            {
                // From here on, this car and that collider pass through each other.
                Physics.IgnoreCollision(col,collide.collider);
            }
        }
    }
}
