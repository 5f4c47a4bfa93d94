/*
 * Searches for a descendant with an exact name, depth-first. Each child is checked, then its whole
 * subtree, before the next sibling. The first match in that order wins, and null means no match
 * exists anywhere below.
 */
using UnityEngine;

public static class ExtensionMethods
{
    public static Transform FindInChildren(this Transform self, string name)
    {
        int len = self.childCount;
        for (var i = 0; i < len; i++)
        {
            Transform t = self.GetChild(i);
            if (t.name == name)
            {
                return t;
            }

            t = FindInChildren(t, name);
            if(t != null)
            {
                return t;
            }
        }
        return null;
    }

    public static GameObject FindInChildren(this GameObject self, string name)
    {
        var trans = self.transform;
        var t = FindInChildren(trans, name);
        return t != null ? t.gameObject : null;
    }
}
