/*
 * Plain data: the car's current health and the health one hit removes.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
    public float currentHealth;
    public float damagePerHit;
}
