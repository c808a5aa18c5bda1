/*
 * Spawns an enemy group whose size is the object's name read as a number, placing that many
 * LevelManager prefabs at fixed local offsets on the ground.
 */
using UnityEngine;

public class SetEnemyGroup : MonoBehaviour
{
    private int EnemyCount;
    private GameObject[] EnemyPrefabs;
    private Vector2[] pos = { new Vector2(5, 5), new Vector2(10, 0), new Vector2(10, 10), new Vector2(0, 0), new Vector2(0, 10) };
    // Use this for initialization
    void Start()
    {
        // A name of "3" places the first three prefabs at x,z offsets (5,5), (10,0) and (10,10);
        // the count can be at most five, one per offset.
        EnemyCount = int.Parse(transform.name);
        EnemyPrefabs = LevelManager.Instance.EnemiesPrefab;

        for (int i = 0; i < EnemyCount; i++)
        {
            GameObject e = Instantiate(EnemyPrefabs[i], transform);
            e.transform.localPosition = Vector3.zero + new Vector3(pos[i].x, e.transform.localPosition.y, pos[i].y);
            // Lifted to height 200, then moved to the first hit within 1000 units below; with no
            // hit it stays at 200.
            e.transform.position = new Vector3(e.transform.position.x, 200, e.transform.position.z);
            Ray down = new Ray(e.transform.position, -Vector3.up);
            RaycastHit downCast;
            if (Physics.Raycast(down, out downCast, 1000))
            {
                e.transform.position = downCast.point;
            }
            e.SetActive(true);

        }
    }

}
