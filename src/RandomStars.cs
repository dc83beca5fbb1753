/*
 * At Start, fills this object with 100 copies of the star prefab, parented to it. Each copy gets a
 * random small scale and alpha and a random position above the bottom line, and about half also
 * get a looping color tween.
 */
using UnityEngine;

public class RandomStars : MonoBehaviour {
    public GameObject star;
    public Transform bootomline;
    // Use this for initialization
    void Start()
    {
        // Positions take their lower bound from this transform, so with none assigned no stars are
        // made.
        if (bootomline == null)
            return;
        for (int i = 0; i < 100; ++i)
        {
            GameObject go = (GameObject)Instantiate(star);
            go.transform.parent = gameObject.transform;
            // The base size of 23 is scaled by 0.1 to 0.3, so a roll of 0.2 gives 4.6 units.
            go.transform.localScale = new Vector3(23, 23, 0)*Random.Range(0.1f,0.3f);            
            go.GetComponent<UISprite>().color = new Color(1, 1, 1, Random.Range(0.25f, 0.7f));
            // x stays 40 units inside both screen edges, and y runs from 150 above the bottom line
            // up to the screen height.
            go.transform.localPosition = new Vector3(Random.Range(40f, Screen.width - 40f), Random.Range(bootomline.localPosition.y + 150, Screen.height));
            // The integer Range excludes its upper bound, so this yields 0 or 1 and tweens roughly
            // half the stars.
            if (Random.Range(0, 2) == 1)
            {
                TweenColor tcolor = go.AddComponent<TweenColor>();
                tcolor.duration = Random.Range(3.0f, 5.0f);
                tcolor.from = new Color(1, 1, 1, Random.Range(0, 1));
                tcolor.to = new Color(1, 1, 1, Random.Range(0.3f, 0.7f));
                tcolor.method = UITweener.Method.EaseInOut;
                tcolor.style = UITweener.Style.PingPongLoop;
            }
        }
    }
}
