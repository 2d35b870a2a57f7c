/*
 * Keeps a player's health, which starts at 100, and reports death once health reaches zero.
 */
using UnityEngine;

public class PlayerStats : MonoBehaviour
{
    public int Health = 100;

    /// <summary>
    /// This is worked out on every read, so health pushed below zero still counts as dead.
    /// </summary>
    public bool isPlayerDead
    {
        get
        {
            return Health <= 0;
        }
    }
}
