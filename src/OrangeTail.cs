/*
 * Swings this object's z rotation between its starting angle plus and minus _angle. It advances
 * only while StoreAndRetrieve.stopani is true, with one full cycle every 2π/speed seconds.
 */
using UnityEngine;

public class OrangeTail : MonoBehaviour
{
    [SerializeField, Range(0, 360)]
    private float _angle = 90;
    [SerializeField, Range(0, 5)]
    private float speed = 1f;
    private Quaternion _start;
    private Quaternion _end;
    [SerializeField, Range(0, 10)]
    private float _startTime;
    // Start is called before the first frame update
    void Start()
    {
        _start = PendulumRotation(_angle);
        _end = PendulumRotation(-_angle);
    }
    // Update is called once per frame
    void Update()
    {
        // Time accumulates even while stopani is false, so the swing resumes at a later phase
        // rather than where it stopped.
        _startTime += Time.deltaTime;
        if (StoreAndRetrieve.stopani == true)
        {
            // (sin(x + π/2) + 1) / 2 equals (cos x + 1) / 2. It runs from 1 at time 0, the _end
            // pose, to 0 at half a cycle, the _start pose.
            transform.rotation = Quaternion.Lerp(_start, _end, (Mathf.Sin(_startTime * speed + Mathf.PI/2) + 1) / 2);
        }

    }
    private Quaternion PendulumRotation(float angle)
    {
        Quaternion rotation = transform.rotation;

        float z = rotation.eulerAngles.z + angle;

        // Keeps z between -180 and 180: a starting z of 120 plus 90 gives 210, which is stored as
        // -150.
        if (z > 180)
        {
            z = z - 360;
        }
        if (z < -180)
        {
            z = z + 360;
        }

        rotation.eulerAngles = new Vector3(rotation.eulerAngles.x, rotation.eulerAngles.y, z);

        return rotation;
    }
}
