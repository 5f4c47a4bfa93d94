/*
 * Shows one weapon effect or one trail effect on a preview model. On first use, InitStatus finds a
 * fixed-named child, takes the first two children of its weapon root and trail root, and lists
 * those roots' children. SetWeaponEff and SetTrailEff then turn one group on, turn the other off,
 * and leave active only the listed children whose name matches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PreviewCamera_Method : MonoBehaviour
{
    public Transform _ThisT;
    Transform[] a_WeaponEffectRootT = new Transform[2];
    Transform[] a_TrailEffectRootT = new Transform[2];
    List<Transform> l_WeaponEffectRootT = new List<Transform>();
    List<Transform> l_TrailEffectRootT = new List<Transform>();

    /// <summary>
    /// Set once InitStatus has collected everything, so later calls skip the search.
    /// </summary>
    bool _InitStatusEnd;

    // Use this for initialization
    void Start()
    {
    }

    public bool IsInitStatusEnd()
    {
        return _InitStatusEnd;
    }

    void InitStatus()
    {
        if(IsInitStatusEnd())
            return;

        _ThisT = this.transform;

        Transform planeT = _ThisT.FindChild("ACE_F_P-51D_Tuskee_01");

        // If a root name appears more than once, the last one found wins.
        for(int i=0;i<planeT.childCount;i++)
        {
            switch(planeT.GetChild(i).name)
            {
            case "WeaponRoot":
                a_WeaponEffectRootT[0] = planeT.GetChild(i).GetChild(0);
                a_WeaponEffectRootT[1] = planeT.GetChild(i).GetChild(1);
                break;
            case "TrailRoot":
                a_TrailEffectRootT[0] = planeT.GetChild(i).GetChild(0);
                a_TrailEffectRootT[1] = planeT.GetChild(i).GetChild(1);
                break;
            }
        }

        // Only the direct children of each root are listed.
        for(int i=0;i<a_WeaponEffectRootT.Length;i++)
        {
            for(int k=0;k<a_WeaponEffectRootT[i].childCount;k++)
            {
                l_WeaponEffectRootT.Add(a_WeaponEffectRootT[i].GetChild(k));
            }
        }

        for(int i=0;i<a_TrailEffectRootT.Length;i++)
        {
            for(int k=0;k<a_TrailEffectRootT[i].childCount;k++)
            {
                l_TrailEffectRootT.Add(a_TrailEffectRootT[i].GetChild(k));
            }
        }

        _InitStatusEnd = true;
    }

    // Update is called once per frame
    void LateUpdate()
    {
    }

    public void SetWeaponEff(string name)
    {
        InitStatus();

        a_WeaponEffectRootT[0].gameObject.SetActive(true);
        a_WeaponEffectRootT[1].gameObject.SetActive(true);

        a_TrailEffectRootT[0].gameObject.SetActive(false);
        a_TrailEffectRootT[1].gameObject.SetActive(false);

        // StartCoroutine runs InitWeaponParticle up to its first yield at once, so the matching
        // child is already raised by 1000 before the loop below turns it on.
        StartCoroutine(InitWeaponParticle(name));

        for(int i=0;i<l_WeaponEffectRootT.Count;i++)
        {
            // The match is exact and case-sensitive; a name with no match hides every listed
            // child.
            l_WeaponEffectRootT[i].gameObject.SetActive(l_WeaponEffectRootT[i].name.Equals(name));
        }
    }

    IEnumerator InitWeaponParticle(string name)
    {
        for(int i=0;i<l_WeaponEffectRootT.Count;i++)
        {
            if(l_WeaponEffectRootT[i].name.Equals(name))
            {
                l_WeaponEffectRootT[i].localPosition = Vector3.up * 1000f;
            }
        }

        // Waits in real time, so the wait still ends when Time.timeScale is zero; the matching
        // children then return to their local origin.
        yield return new WaitForSecondsRealtime(0.03f);

        for(int i=0;i<l_WeaponEffectRootT.Count;i++)
        {
            if(l_WeaponEffectRootT[i].name.Equals(name))
            {
                l_WeaponEffectRootT[i].localPosition = Vector3.zero;
            }
        }
    }

    public void SetTrailEff(string name)
    {
        InitStatus();

        a_WeaponEffectRootT[0].gameObject.SetActive(false);
        a_WeaponEffectRootT[1].gameObject.SetActive(false);

        a_TrailEffectRootT[0].gameObject.SetActive(true);
        a_TrailEffectRootT[1].gameObject.SetActive(true);

        for(int i=0;i<l_TrailEffectRootT.Count;i++)
        {
            l_TrailEffectRootT[i].gameObject.SetActive(l_TrailEffectRootT[i].name.Equals(name));
        }
    }
}
