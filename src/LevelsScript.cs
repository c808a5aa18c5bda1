/*
 * Runs a level's enemy waves: groups are activated one at a time, and each kill pays 150 coins and
 * updates LevelManager's counter. Clearing the last group sets Objectives to zero and calls
 * OnLevelCheck, which LevelManager treats as a win.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelsScript : MonoBehaviour
{
    public EnemyGroups[] enemiesGroups;
    public int currentEnemyGroup;
    public int currentGroupEnemiesDiedCount;

    // Use this for initialization
    void Start()
    {
        currentEnemyGroup = 0;
        enemiesGroups[currentEnemyGroup].enemyGroup.SetActive(true);

        currentGroupEnemiesDiedCount = 0;
        int count = 0;
        // Sums the group sizes for the counter, so groups of 3, 4 and 5 give 12 and the text
        // starts at "0/12".
        for (int i = 0; i < enemiesGroups.Length; i++)
        {
            count = count + enemiesGroups[i].enemiesInGroup;
        }
        LevelManager.Instance.currentLevelMaxEnemies = count;

        LevelManager.Instance.SetKillCount(0);
    }

    public void OnEnemyDie()
    {
        currentGroupEnemiesDiedCount++;
        Preferences.Instance.Coins = Preferences.Instance.Coins + 150;
        LevelManager.Instance.SetKillCount(1);
        // A group is cleared once its deaths reach enemiesInGroup, and the next group starts
        // counting from zero.
        if (enemiesGroups[currentEnemyGroup].enemiesInGroup <= currentGroupEnemiesDiedCount)
        {
            currentEnemyGroup++;
            if (currentEnemyGroup < enemiesGroups.Length)
            {
                enemiesGroups[currentEnemyGroup].enemyGroup.SetActive(true);
                currentGroupEnemiesDiedCount = 0;
            }
            else
            {
                LevelManager.Instance.Objectives = 0;
                LevelManager.Instance.OnLevelCheck();
            }
        }
    }
}


[System.Serializable]
public class EnemyGroups
{
    public GameObject enemyGroup;
    public int enemiesInGroup;
}
