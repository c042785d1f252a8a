/*
 * On collision with an object tagged Player, the civilian gets knocked back: it sets the
 * BackImpact animator flag, switches off its collider, AI control, character controller and
 * NavMeshAgent, and then pushes its rigidbody. Start caches the rigidbody, animator and player
 * that the collision handler uses.
 */
using UnityEngine;
using UnityEngine.AI;

public class CivilianScript : MonoBehaviour
{
    Animator anim;
    Rigidbody rigi;
    public GameObject Player;
    public float upForce = 500f;
    // Use this for initialization
    void Start()
    {
        rigi = GetComponent<Rigidbody>();
        anim = GetComponent<Animator>();
        Player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {

    }

    void findPlayer()
    {

    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            Debug.Log("Player");
            // The collider is turned off first, so this civilian takes no further collision
            // callbacks and only reacts to the first hit.
            GetComponent<Collider>().enabled = false;
            anim.SetBool("BackImpact", true);
            GetComponent<AICharacterControl>().enabled = false;
            GetComponent<ThirdPersonCharacter>().enabled = false;
            GetComponent<NavMeshAgent>().enabled = false;
            // The two forces add up: one along the player's facing direction and one along this
            // civilian's up axis, each scaled by upForce.
            rigi.AddForce(Player.transform.forward * upForce);
            rigi.AddForce(this.transform.up * upForce);
        }
    }
}
