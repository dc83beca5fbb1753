/*
 * Draws an on-screen panel listing the local player's battle attributes, read from
 * Client.RoleBattle.Battle. The component caches that attribute object: it takes it in Start,
 * retakes it whenever the client's BattleAttrChanged event fires, and detaches from the event in
 * OnDestroy. OnGUI only reads the cached reference.
 */
using net_protocol;
using UnityEngine;

public class DebugForPlayeInfo : MonoBehaviour
{
    /// <summary>
    /// Stays null until Start runs, and OnGUI draws nothing while it is null.
    /// </summary>
    private PlayerBattleAttr battleAttr;
    private Texture2D texture;
	// Use this for initialization
	void Start () {
        battleAttr = Client.RoleBattle.Battle;
        // The singleton's event keeps a reference to this component, so the handler must be
        // removed again in OnDestroy.
        Singleton<Client>.Instance.BattleAttrChanged += OnBattleAttrChanged;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        if (battleAttr == null)
        {
            return;
        }
        Color oldColor = GUI.color;

        GUI.color = Color.white;
        GUIStyle testString = new GUIStyle();
        // OnGUI can run several times per frame, so the background texture is created once and
        // reused.
        if (texture == null)
        {
            texture = MakeTex(1, 1, Color.black);
        }
        testString.normal.background = texture;
        // Panel at x 0, y 200, 200 pixels wide and 350 tall, filled by the black 1×1 texture.
        GUILayout.BeginArea(new Rect(0, 200, 200, 350), testString);

        GUILayout.BeginHorizontal();
        {
            // Two parallel columns: the Nth label lines up with the Nth value, so adding an
            // attribute means adding a row to both in the same position.
            GUILayout.BeginVertical();
            {
                GUILayout.Label("Life:");
                GUILayout.Label("PhysicsAttack:");
                GUILayout.Label("PhysicsDefence:");
                GUILayout.Label("MagicAttack:");
                GUILayout.Label("MagicDefence:");
                GUILayout.Label("StuntAttack:");
                GUILayout.Label("StuntDefence:");
                GUILayout.Label("Hit:");
                GUILayout.Label("Duck:");
                GUILayout.Label("Crit:");
                GUILayout.Label("Tenacity:");
                GUILayout.Label("Brokenarmour:");
                GUILayout.Label("Ward:");
            }
            GUILayout.EndVertical();
            GUILayout.BeginVertical();
            {
                GUILayout.Label(battleAttr.life.ToString());
                GUILayout.Label(battleAttr.physics_attack.ToString());
                GUILayout.Label(battleAttr.physics_defence.ToString());
                GUILayout.Label(battleAttr.magic_attack.ToString());
                GUILayout.Label(battleAttr.magic_defence.ToString());
                GUILayout.Label(battleAttr.stunt_attack.ToString());
                GUILayout.Label(battleAttr.stunt_defence.ToString());
                GUILayout.Label(battleAttr.hit.ToString());
                GUILayout.Label(battleAttr.duck.ToString());
                GUILayout.Label(battleAttr.crit.ToString());
                GUILayout.Label(battleAttr.tenacity.ToString());
                GUILayout.Label(battleAttr.brokenarmour.ToString());
                GUILayout.Label(battleAttr.ward.ToString());
            }
            GUILayout.EndVertical();
        }
        GUILayout.EndHorizontal();

        GUILayout.EndArea();

        // Restores the caller's colour so later GUI drawing is not tinted white.
        GUI.color = oldColor;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.BattleAttrChanged -= OnBattleAttrChanged;
    }

    /// <summary>
    /// 战斗属性属性更新
    /// </summary>
    void OnBattleAttrChanged()
    {
        battleAttr = Client.RoleBattle.Battle;
    }

    /// <summary>
    /// Fills all width × height pixels with one colour and calls Apply so the change reaches the
    /// GPU; the panel asks for a single pixel.
    /// </summary>
    Texture2D MakeTex(int width, int height, Color color)
    {
        Color[] pix = new Color[width * height];

        for (int i = 0; i < pix.Length; i++)
            pix[i] = color;

        Texture2D result = new Texture2D(width, height);
        result.SetPixels(pix);
        result.Apply();

        return result;
    }
}
