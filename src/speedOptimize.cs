/*
 * Casts rays forward and backward each physics step, raising Car's agent speed by one for a
 * SpeedHandle ahead and lowering it by one for one behind.
 */
using UnityEngine;

public class speedOptimize : MonoBehaviour
{

    RaycastHit hit;
    Ray ray;
    Ray ray2;
    public GameObject Car;
    public bool otherSpeed;

    
    void Start()
    {
        otherSpeed = false;
    }

    void FixedUpdate()
    {
        ray = new Ray(transform.position, transform.forward);
        Debug.DrawRay(transform.position, transform.forward, Color.red);
        // The change repeats every step the hit persists, so speed keeps drifting while a handle
        // stays in line.
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.collider.tag == "SpeedHandle")
            {
                otherSpeed = true;
                Car.GetComponent<NavMeshAgent>().speed++;
            }
               
        }

        ray2 = new Ray(transform.position, -transform.forward);
        Debug.DrawRay(transform.position, -transform.forward, Color.green);
        if (Physics.Raycast(ray2, out hit))
        {
            if (hit.collider.tag == "SpeedHandle")
            {
                otherSpeed = true;
                Car.GetComponent<NavMeshAgent>().speed--;
            }
               
        }
    }
}
