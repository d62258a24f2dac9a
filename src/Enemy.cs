using UnityEngine;
using UnityEngine.AI;

public class Enemy : MonoBehaviour
{
    public NavMeshAgent enemy;
    public GameObject player;
    public PlayerController pc;

    // Start is called before the first frame update
    void Start()
    {
        enemy = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        // Reassigned every frame so the chaser keeps following the player's current position
        // rather than where it stood at spawn.
        enemy.destination = player.transform.position;
    }
}
