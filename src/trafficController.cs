/*
 * Spawns random car prefabs here on a timer that reschedules itself with a shrinking interval;
 * statics shared by every spawner gate spawning and stop the last spawner to fire from firing
 * next.
 */
using UnityEngine;

public class trafficController : MonoBehaviour
{
    public int id;
    public GameObject[] cars;
    public float rate;
    public static int lastCarFrom1;
    public static int lastCarFrom2 = 0;
    public static bool canAdd = true;
    
    void Start()
    {
        rate = menuButtons._addingNewCarsRate;
        canAdd = true;
        // The first car waits 0.2 to 0.4 of rate, so 2 to 4 seconds at rate 10.
        Invoke("newCar", Random.Range(rate * 0.2f, rate * 0.4f));

        if (menuButtons._reduceRepeat > 0)
        {
            InvokeRepeating("reduceRate", menuButtons._reduceRepeat, menuButtons._reduceRepeat);
        }
        else
        {
            InvokeRepeating("reduceRate", 7, 7);
        }
    }

    private void newCar()
    {
        if (canAdd && score.timeRemaining > -1 && lastCarFrom1 != id && lastCarFrom2 != id) 
        {
            Instantiate(cars[Random.Range(0, cars.Length)], transform.position, transform.rotation);
            lastCarFrom1 = id;
            lastCarFrom2 = lastCarFrom1;
        }
        Invoke("newCar", Random.Range(rate * 0.6f, rate * 1.2f));
    }

    private void reduceRate()
    {
        // Each call cuts the interval by 9 percent: 10 becomes 9.1, then about 8.28.
        rate *= 0.91f;
    }
}
