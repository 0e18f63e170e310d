using UnityEngine;

public class windMill : MonoBehaviour
{
    public Transform wheel;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Turns 30 degrees per second whatever the frame rate.
        wheel.Rotate(0, 0, 30f * Time.deltaTime);
    }
}
