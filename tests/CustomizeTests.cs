/*
 * Builds an animal with two Animator models, one SkinnedMeshRenderer on each, and three customize
 * abilities, then activates it. After one step each ability has chosen a variant in range, and
 * SetCustom switches the active model, the Animal's animator and every skin's mesh and material.
 */
using Example;
using UnityEngine;
using Xunit;

public class CustomizeTests : SceneTest
{
	[Fact]
	public void ABotPicksItsLookAndCanBeGivenAnother()
	{
		GameObject go = Make.Object("Deer");
		go.SetActive(false);
		GameScene.Body(go, GameScene.PlayerSide);
		Animator[] models = { go.GetComponentInChildren<Animator>(true), Make.Object("Model2", go.transform).AddComponent<Animator>() };
		SkinnedMeshRenderer[] skins = { models[0].gameObject.AddComponent<SkinnedMeshRenderer>(), models[1].gameObject.AddComponent<SkinnedMeshRenderer>() };
		models[1].gameObject.SetActive(false);
		Material[] materials = { new Material(), new Material(), new Material() };
		Mesh[] meshes = { new Mesh(), new Mesh() };
		CustomizeModelAbility model = Make.Ability<CustomizeModelAbility>(go);
		model.animators = models;
		CustomizeMeshAbility mesh = Make.Ability<CustomizeMeshAbility>(go);
		mesh.meshs = meshes;
		CustomizeMaterialAbility material = Make.Ability<CustomizeMaterialAbility>(go);
		material.materials = materials;
		Animal animal = go.AddComponent<Animal>();
		go.SetActive(true);
		Host.Step();
		foreach (CustomizeAbillity look in new CustomizeAbillity[] { model, mesh, material })
			Assert.InRange(look.selected, 0, look.totalObjects - 1);
		Assert.Same(models[model.selected], animal.animator);
		Assert.Same(materials[material.selected], skins[1].sharedMaterial);
		// With 2 models and meshes and 3 materials, i = 2 wraps model and mesh back to 0 while the
		// material is 2, and i = 3 wraps the material too.
		for (int i = 1; i <= 3; i++)
		{
			model.SetCustom(i);
			mesh.SetCustom(i);
			material.SetCustom(i);
			// A choice past the last variant wraps to the first.
			int shown = i < 2 ? i : 0;
			Assert.Same(models[shown], animal.animator);
			Assert.True(models[shown].gameObject.activeSelf);
			Assert.False(models[1 - shown].gameObject.activeSelf);
			foreach (SkinnedMeshRenderer skin in skins)
			{
				Assert.Same(meshes[shown], skin.sharedMesh);
				Assert.Same(materials[i < 3 ? i : 0], skin.sharedMaterial);
			}
		}
		Assert.Empty(Host.exceptions);
	}
}
