/*
 * Swaps the shared mesh on the animal's skinned renderers to meshs[selected], and reports the mesh
 * count as totalObjects.
 */
using LANRIDOR;
using UnityEngine;

public class CustomizeMeshAbility : CustomizeAbillity
{
    public Mesh[] meshs;

    [SerializeField]
    private SkinnedMeshRenderer[] renderers;

    public override void AbilityAwake()
    {
        base.AbilityAwake();
        // When none are assigned in the inspector, all child renderers are collected, including
        // inactive ones.
        if (renderers.Length == 0)
        {
            renderers = animal.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        }
        totalObjects = meshs.Length;
    }
    


    protected override void Set()
    {
        if (renderers == null)
        {
            AbilityAwake();
        }
        foreach (var renderer in renderers)
        {
            renderer.sharedMesh = meshs[selected];
        }
    }
}
