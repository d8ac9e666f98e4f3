/*
 * Schedules one to fourteen bird spawns at random delays after start. Each spawn places the "bird"
 * resource forty units ahead of the car, or ahead of this object when no car is set.
 */
using UnityEngine;

public class BirdInstantiator : MonoBehaviour
{
    public Transform car;

    void Start()
    {
        int limit = Random.Range(1, 15);
        for (int i = 0; i < limit; i++)
        {
            // Integer overload: delays are whole seconds from 5 to 29.
            float delay = Random.Range(5, 30);
            Invoke("InstantiateBird", delay);
        }
    }

    private void InstantiateBird()
    {
        GameObject bird = Instantiate(Resources.Load("bird")) as GameObject;
        if (car == null)
        {
            car = transform;
        }
        bird.transform.position = car.position + car.forward * 40;
    }
}
