using UnityEngine;

/// <summary>
/// The rider's throttle. The ride starts at the route's minSpeed; while the pause menu's Accelarate
/// is set the speed rises toward maxSpeed, and while DeAccelarate is set it falls toward minSpeed.
/// The Player moves forward along z at that speed every frame.
/// </summary>
public class SpeedManager : MonoBehaviour
{
    public PauseMenuScript pauseMenuScript;

    // Units per second gained or lost each second.
    float acceleration = 10f;
    ObjectPathCS ObPathCS;

    void Start()
    {
        ObPathCS = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<ObjectPathCS>();
        ObPathCS.speed = ObPathCS.minSpeed;
    }

    void Update()
    {
        if (pauseMenuScript.Accelarate)
        {
            ObPathCS.speed = Mathf.MoveTowards(ObPathCS.speed, ObPathCS.maxSpeed, acceleration * Time.deltaTime);
        }
        if (pauseMenuScript.DeAccelarate)
        {
            ObPathCS.speed = Mathf.MoveTowards(ObPathCS.speed, ObPathCS.minSpeed, acceleration * Time.deltaTime);
        }
        GameObject Player = GameObject.FindGameObjectWithTag("Player");
        if (Player != null)
        {
            Player.transform.position = Player.transform.position + Vector3.forward * ObPathCS.speed * Time.deltaTime;
        }
    }
}
