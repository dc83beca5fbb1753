using UnityEngine;

/// <summary>
/// Adds up the damage of a fight by kind: what the player's side dealt and what it took.
/// </summary>
public class TotalDamageControl : MonoBehaviour
{
    public int MagicDamage = 0;
    public int PhysicsDamage = 0;
    public int StuntDamage = 0;
    public int OneSelfMagicDamage = 0;
    public int OneSelfPhysicsDamage = 0;
    public int OneSelfStuntDamage = 0;
}
