using UnityEngine;
using UnityEngine.UI;

public class testA : MonoBehaviour
{
    private float nexttime;
    void Start()
    {
        nexttime = Time.fixedTime+2;
    }
    void Update()
    {
    }

    void FixedUpdate()
    {
        Rigidbody rb = GetComponent<Rigidbody>();
        // The push fires at the first fixed step at or past nexttime, then again every 4 seconds.
        if (Time.fixedTime >= nexttime && rb != null)
        {
            rb.AddForce(transform.up * 100);
            nexttime=Time.fixedTime+4;
        }
    }

    /// <summary>
    /// Shows scaled time and fixed time side by side.
    /// </summary>
    public void curTime()
    {
        GetComponent<Text>().text = "Time=" + Time.time.ToString()+"+"+Time.fixedTime.ToString();
    }
}
