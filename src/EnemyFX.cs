/*
 * Holds an enemy's effect objects and turns them all off each time it is enabled. Enemy turns them
 * on and off.
 */
using UnityEngine;

public class EnemyFX : MonoBehaviour
{
    public GameObject[] enemyFX;

    private void OnEnable()
    {
        foreach (GameObject GO in enemyFX)
        {
            GO.SetActive(false);
        }
    }
}
