/*
 * Each frame after the updates, turns this object's world height into a fog start height and
 * writes it to the "_FogYStartPos" float on every material of its renderer; the materials are
 * collected once in Start.
 */
using UnityEngine;

public class FogChange : MonoBehaviour {

    public Renderer[] rends;
    public Material[] materials;

    float FogHeight = 0.0f;
    float FogBalance = 0.0f;
    float FogCalcu = 0.0f;

    public float FogBase;
    public float FogX;


	// Use this for initialization
	void Start () {
        getRenderers();
	}
	
	// Update is called once per frame
	void LateUpdate () {
        FogHeight = gameObject.transform.position.y;
        // Together these two lines give height*(1-FogX)-FogBase. For example, height 100, FogX 0.2
        // and FogBase 10 give 70.
        FogBalance = FogBase - ((FogHeight * FogX) * -1);
        FogCalcu = FogHeight + (FogBalance * -1);

        foreach (Material material in materials) {
            material.SetFloat("_FogYStartPos", FogCalcu);
        }
    }

    void getRenderers()
    {
        rends = GetComponents<Renderer>();
        materials = GetComponent<Renderer>().materials;
    }
}
