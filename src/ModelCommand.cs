using UnityEngine;

/// <summary>
/// A queued order for ActionControl: the Add*Command methods fill one and CommandProcess carries
/// it out by its type.
/// </summary>
public class ModelCommand
{
    public enum Command
    {
        Stand,
        Move,
        Attack,
        SkillMove,
        SkillStand,
    }

    public int type;
    public string action;
    public float speed;
    public Vector3 direction;
    public Point stop_point;
    public int attack_type;
    public bool is_move;
}
