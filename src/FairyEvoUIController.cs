/*
 * Gives each of three UI textures its own copy of the BattleMap material at depth 4, carrying the
 * fire, water or dark fairy head texture from Resources. Copying the material stops one texture
 * assignment from changing the other two.
 */
using UnityEngine;

public class FairyEvoUIController : MonoBehaviour
    {


        public UITexture texFire;
        public UITexture texWater;
        public UITexture texDark;
        
        void Start()
        {
            
            Material mat = Resources.Load("Material/BattleMap") as Material;
            
            texFire.depth = 4;
            texFire.material = new Material(mat);
            texFire.material.mainTexture = Resources.Load("Textures/FairyHead/fire") as Texture2D;

            texWater.depth = 4;
            texWater.material = new Material(mat);
            texWater.material.mainTexture = Resources.Load("Textures/FairyHead/water") as Texture2D;


            texDark.depth = 4;
            texDark.material = new Material(mat);
            texDark.material.mainTexture = Resources.Load("Textures/FairyHead/dark") as Texture2D;
       
        }
    }
