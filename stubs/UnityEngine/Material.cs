// Stand-in for the Unity engine's Material and Shader: a shader, a main texture and float properties, nothing drawn.
namespace UnityEngine
{
    public class Material : Object
    {
        /// <summary>A blank material (the placeholder for one that is not here).</summary>
        public Material() { }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            if ((object)source != null)
            {
                name = source.name;
                shader = source.shader;
                mainTexture = source.mainTexture;
                foreach (System.Collections.Generic.KeyValuePair<string, float> kv in source.m_Floats)
                    m_Floats[kv.Key] = kv.Value;
            }
        }

        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }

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
