/*
 * Caches one material per texture name. The first request returns a material showing a default
 * icon at once and starts a bundle download. When the download finishes, the real texture is put
 * on the material and the UITextures that asked for it are refreshed. The release methods unload
 * the texture, destroy the material and drop the cache entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO; 
class MaterialData
{
	public Material material;	
	/// <summary>
	/// Set true once the downloaded texture has been put on the material.
	/// </summary>
	public bool load;
	/// <summary>
	/// Textures that asked for this material before it loaded; they are refreshed and the list
	/// cleared when loading finishes.
	/// </summary>
	public List<UITexture> needs;
};
public class TextureMgr : Singleton<TextureMgr>
{
	
	Dictionary<string, MaterialData> mTextures =new  Dictionary<string, MaterialData>();

	public Material GetMaterialPath(string PathName, UITexture text)
	{
		string pathname = "Assets/Resources/" + PathName + ".png";
		// The cache key is the file name alone, so two paths that share a file name share one
		// material.
		string textname = GetFileName(PathName);
		return GetMaterialBase (textname , pathname , text);
	}
	string GetFileName(string path)
	{		
		return Path.GetFileName (path);
	}
	public Material GetMaterial(string TextName, UITexture text)
	{
		string pathname = "Assets/Resources/Textures/UI/Icon/" + TextName + ".png";
		return GetMaterialBase (TextName, pathname, text);
	}
	
	public Material GetMaterialSkill(string TextName, UITexture text)
	{
		string pathname = "Assets/Resources/Textures/UI/SkillIcon/" + TextName + ".png";
		return GetMaterialBase (TextName, pathname, text);
	}
	
	Material GetMaterialBase(string textname, string pathname, UITexture text)
	{				
		// A cache hit returns the same material; if it is still loading, the caller is queued for
		// a refresh.
		if (mTextures.ContainsKey (textname))
		{
			MaterialData data ;
			mTextures.TryGetValue (textname, out data);
			//返回false 代表没有load 
			if(!data.load )
			{
				data.needs.Add(text);
			}
			return data.material;
		}
		Shader shader = Shader.Find("Unlit/Transparent Colored");
		Material material = new Material(shader);
		material.mainTexture = Resources.Load ("DefaultAsset/icon/Default_icon") as Texture;
		
		List<string> listDepBundle = new List<string>() 
		{
			pathname
		};
		
		// The callback finds the entry by name and uses it only if it is still cached, so a
		// material released before its download finishes is not updated.
		Client.Instance.BundleManager.DownLoadBundlesAndDependency (listDepBundle, delegate(object data)
		{
				MaterialData materialdata = null;
					if (mTextures.ContainsKey (textname))
				{					
					mTextures.TryGetValue (textname, out materialdata);
				}				
				if(materialdata!= null )
				{
					materialdata.material .mainTexture =
						Client.Instance.BundleManager.LoadBundleResource (pathname,
						                                                  string.Empty,
						                                                  true,typeof(UnityEngine.Object)) as Texture;
					materialdata.load = true;
					// The first requester is refreshed directly here rather than through the needs
					// list.
					if(text!= null )
					{
						text.MarkAsChanged();
						if(text.panel != null )
							text.panel.ChangeMtl = true;
					}
					
					foreach(var item in     materialdata.needs )
					{
						if(item != null )
						{
							item.MarkAsChanged();
							if(item.panel != null )
								item.panel.ChangeMtl = true;
						}
					}
					materialdata.needs.Clear();
				}
		}, null);
		
		MaterialData md = new MaterialData ();
		md.material = material;
		md.load = false;
		md.needs = new List<UITexture> ();
		
		// The entry is cached as not loaded, with an empty needs list, until the download callback
		// marks it.
		mTextures.Add (textname, md);
		return material;
	}
	/// <summary>
	/// An unknown name does nothing.
	/// </summary>
	public void ReleaseMaterial(string textname)
	{
		MaterialData texture;
		if (mTextures.TryGetValue (textname, out texture))
		{
			Resources.UnloadAsset (texture.material.mainTexture);
			GameObject.Destroy (texture.material);
			mTextures.Remove (textname);
		}
	}
	public void ReleaseAll()
	{		
		foreach(var item in mTextures.Values)
		{
			// Entries with no material or texture are not unloaded but are still removed by Clear.
			if(item !=null && item.material !=null && item.material.mainTexture != null )
			{
				Resources.UnloadAsset(item.material.mainTexture);
				GameObject.Destroy(item.material);
			}
		}
		mTextures.Clear();
	}
}
