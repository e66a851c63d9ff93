/*
 * At start, merges the enabled child skinned meshes that share the first material found into one
 * SkinnedMeshRenderer added to this object. It collects the matching renderers and builds one
 * shared bone list. It remaps each vertex's bone indices into that list and combines the meshes in
 * world space. Then it disables the source renderers and takes bind poses from the bones' current
 * world-to-local matrices.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkinnedMeshCombiner : MonoBehaviour
{

    Material baseMat;
    SkinnedMeshRenderer newSkin;
    List<SkinnedMeshRenderer> smRenderers;
    // Use this for initialization
    void Start()
    {
        smRenderers = new List<SkinnedMeshRenderer>();
        List<Transform> transforms = new List<Transform>();
        List<BoneWeight> boneWeights = new List<BoneWeight>();
        List<CombineInstance> combineInstances = new List<CombineInstance>();

        SkinnedMeshRenderer[] smrs = GetComponentsInChildren<SkinnedMeshRenderer>();
        print(smrs.Length);
        foreach (SkinnedMeshRenderer smr in smrs)
        {
            if (smr.enabled)
            {
                // The first enabled renderer sets the material; later renderers with a different
                // shared material are left out and stay enabled.
                if (baseMat == null)
                {
                    print(smr.name);
                    baseMat = smr.sharedMaterial;
                }
                if (smr.sharedMaterial == baseMat)
                {
                    print(smr.name);
                    smRenderers.Add(smr);
                }
                
            }
        }

        int subs = 0;
        foreach (SkinnedMeshRenderer smr in smRenderers)
        {
            subs += smr.sharedMesh.subMeshCount;
        }

        int[] vertexCounts = new int[subs];

        for (int i = 0; i < smRenderers.Count; i++)
        {
            SkinnedMeshRenderer smr = smRenderers[i];
            // Each bone is added only once, so renderers on the same skeleton map to the same
            // entries in the combined list.
            foreach (Transform bone in smr.bones)
            {
                if (!transforms.Contains(bone))
                {
                    transforms.Add(bone);
                }
            }

            BoneWeight[] meshBoneweight = smr.sharedMesh.boneWeights;
            foreach (BoneWeight bw in meshBoneweight)
            {
                BoneWeight bWeight = bw;

                // Bone indices are local to this renderer's bones array. Looking the transform up
                // in the combined list translates them: a local index 2 that points to a bone
                // first added by an earlier renderer becomes that bone's earlier position.
                bWeight.boneIndex0 = transforms.IndexOf(smr.bones[bw.boneIndex0]);
                bWeight.boneIndex1 = transforms.IndexOf(smr.bones[bw.boneIndex1]);
                bWeight.boneIndex2 = transforms.IndexOf(smr.bones[bw.boneIndex2]);
                bWeight.boneIndex3 = transforms.IndexOf(smr.bones[bw.boneIndex3]);

                boneWeights.Add(bWeight);
            }

            CombineInstance ci = new CombineInstance();
            // Baking localToWorldMatrix puts the combined vertices in world space, matching the
            // worldToLocalMatrix bind poses below.
            ci.transform = smr.transform.localToWorldMatrix;
            ci.mesh = smr.sharedMesh;

            vertexCounts[i] = ci.mesh.vertexCount;
            combineInstances.Add(ci);

            smr.enabled = false;
        }

        List<Matrix4x4> bindposes = new List<Matrix4x4>();

        for (int i = 0; i < transforms.Count; i++)
        {
            bindposes.Add(transforms[i].worldToLocalMatrix);
        }

        newSkin = gameObject.AddComponent<SkinnedMeshRenderer>();
        newSkin.sharedMesh = new Mesh();
        // Bone weights were appended in renderer order, the same order in which the vertices are
        // combined here.
        newSkin.sharedMesh.CombineMeshes(combineInstances.ToArray(), true, true);
        newSkin.bones = transforms.ToArray();
        newSkin.material = baseMat;
        newSkin.sharedMesh.boneWeights = boneWeights.ToArray();
        newSkin.sharedMesh.bindposes = bindposes.ToArray();
        newSkin.sharedMesh.RecalculateBounds();

    }
}
