/*
 * Delays showing a UI object. After WaitTime seconds, counted down in Update, or at once in Awake
 * when WaitTime is zero or less, it activates AwakeObj and disables itself so Update stops
 * running. OnActive separately downloads a sound bundle; its callback plays that clip and
 * activates Obj with all its children.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActiveUI : MonoBehaviour
{
    public GameObject Obj;
    public GameObject AwakeObj;
    public float WaitTime;

    void Awake()
    {
        if (WaitTime <= 0f)
        {
            if (AwakeObj != null)
            {
                AwakeObj.SetActive(true);
            }

            this.enabled = false;
        }
    }

    private void OnActive()
    {
        if (Obj != null)
        {
            List<string> resources = new List<string>()
            {
                "Assets/Resources/Music/Summary/light_short.wav"
            };
            Singleton<Client>.Instance.BundleManager.DManager.DownLoadBundles(resources, OnActiveCallBack, null, true, null);
        }
    }

    private void OnActiveCallBack(object userData)
    {
        // The download finishes asynchronously, so the component may already be destroyed by now;
        // Unity's overloaded equality makes this == null true in that case.
        if (this == null || this.gameObject == null)
        {
            return;
        }

        AudioClip clip = Singleton<Client>.Instance.BundleManager.LoadBundleResource("Assets/Resources/Music/Summary/light_short.wav", string.Empty, true, typeof(Object)) as AudioClip;
        NGUITools.PlaySound(clip, Helper.GetMusicEffectVal());
        Obj.SetActiveRecursively(true);
    }

    void Update()
    {
        if (WaitTime > 0)
        {
            WaitTime -= Time.deltaTime;
            if (WaitTime <= 0f)
            {
                if (AwakeObj != null)
                {
                    AwakeObj.SetActive(true);
                }
                this.enabled = false;
            }
        }
    }
}
