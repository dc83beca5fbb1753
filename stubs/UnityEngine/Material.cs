// Stand-in for the Unity engine's Material and Shader: a shader name, a main texture and a colour, nothing drawn.
namespace UnityEngine
{
    public class Material : Object
    {
        /// <summary>A blank material (the placeholder for one that is not here).</summary>
        public Material() { color = Color.white; }

        public Material(Shader shader)
        {
            this.shader = shader;
            color = Color.white;
        }

        public Material(Material source)
        {
            if ((object)source != null)
            {
                name = source.name;
                shader = source.shader;
                mainTexture = source.mainTexture;
                color = source.color;
                foreach (System.Collections.Generic.KeyValuePair<string, float> kv in source.m_Floats)
                    m_Floats[kv.Key] = kv.Value;
            }
            else
            {
                color = Color.white;
            }
        }

        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Color color { get; set; }

        readonly System.Collections.Generic.Dictionary<string, float> m_Floats = new System.Collections.Generic.Dictionary<string, float>();

        public void SetFloat(string propertyName, float value) { m_Floats[propertyName] = value; }

        /// <summary>Selects the pass for drawing in the engine; nothing draws here.</summary>
        public bool SetPass(int pass) { return true; }
    }

    public class Shader : Object
    {
        /// <summary>A shader by name; every name is found, as the engine's built-in ones are.</summary>
        public static Shader Find(string name)
        {
            Shader s = new Shader();
            s.name = name;
            return s;
        }
    }
}
