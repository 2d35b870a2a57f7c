using UnityEngine;

/// <summary>
/// Drives the train from point to point at speed while enabled, back to the first after the last.
/// index is the point it heads for; startPosition is where it stood at the start.
/// </summary>
public class TrainController : MonoBehaviour
{
    public int index;
    public Vector3 startPosition;
    public Transform[] points;
    public float speed = 20f;

    void Start()
    {
        startPosition = transform.position;
    }

    void Update()
    {
        if (points == null || points.Length == 0)
            return;

        transform.position = Vector3.MoveTowards(transform.position, points[index].position, speed * Time.deltaTime);

        if (transform.position == points[index].position)
            index = (index + 1) % points.Length;
    }
}
