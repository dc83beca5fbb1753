/*
 * Caches each AnimationTree by resource name, loading and deserializing it on the first request,
 * and gives each Load caller a new AnimationTreeIns over the cached tree.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationTreeMgr : Singleton<AnimationTreeMgr>
{
    Dictionary<string, AnimationTree> mAllTrees = new Dictionary<string,AnimationTree>();
    public AnimationTree LoadTree(string name)
    {
        if (!mAllTrees.ContainsKey(name))
        {
            AnimationTreeAsset treeAsset = Resources.Load(name, typeof(AnimationTreeAsset)) as AnimationTreeAsset;
            // The deserialized tree is kept under its name, so every instance loaded with that
            // name shares it.
            AnimationTree tree = treeAsset.DeSerialize();
            tree.m_Name = name;
            mAllTrees.Add(name, tree);
            return tree;
        }
        else
        {
            return mAllTrees[name];
        }
    }
    public AnimationTreeIns Load(string name)
    {
        AnimationTree tree = LoadTree(name);
        return new AnimationTreeIns(tree);
    }
}
