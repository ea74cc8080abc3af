/*
 * Merges child meshes into one new child object per shared material, once at Start. Child
 * renderers are scanned first to make an empty list for each distinct material. Each filter's mesh
 * then joins the list of its renderer's first material, and that renderer is hidden. Each list
 * finally becomes one combined mesh drawn with its material.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Mesh/Combine Children")]
public class CombineMeshes : MonoBehaviour {
	void Start(){
		//Locally disables all child renderers, then combines the meshes and the composite mesh to its own renderer
		
		
		Matrix4x4 myTransform = transform.worldToLocalMatrix;
		
		Dictionary<Material, List<CombineInstance>> combines = new Dictionary<Material, List<CombineInstance>>();
		
		MeshRenderer[] meshRenderers = GetComponentsInChildren<MeshRenderer>();
		
		foreach (MeshRenderer meshRenderer in meshRenderers) {
			foreach (Material material in meshRenderer.sharedMaterials) {
				// Null materials get no list, and a material shared by several renderers gets a
				// single list.
				if (material != null && !combines.ContainsKey(material)) {
					combines.Add (material, new List<CombineInstance>());	//create a new combine list for this shared material
				}
			}
		}
		

		MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
	
		foreach(MeshFilter meshFilter in meshFilters){
			// Skipped filters keep their renderer visible and contribute nothing.
			if(meshFilter.sharedMesh == null || meshFilter.renderer == null || meshFilter.renderer.sharedMaterial == null){
				continue;
			}
			
			CombineInstance ci = new CombineInstance();
			ci.mesh = meshFilter.sharedMesh;
			// Child-to-world, then world-to-this-object, places each mesh relative to this object.
			ci.transform = myTransform * meshFilter.transform.localToWorldMatrix;
			combines[meshFilter.renderer.sharedMaterial].Add(ci);
			meshFilter.renderer.enabled = false;
		}

		foreach (Material material in combines.Keys){
			GameObject go = new GameObject("Combined mesh");
			go.transform.parent = transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
	
			MeshFilter filter = go.AddComponent<MeshFilter>();
			// The true arguments merge submeshes into one and apply each instance's transform.
			filter.mesh.CombineMeshes(combines[material].ToArray(), true, true);
			MeshRenderer meshRenderer = go.AddComponent<MeshRenderer>();
			meshRenderer.material = material;
		}
	
	}
}
