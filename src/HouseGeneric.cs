/*
 * Assigns random textures to this object's mesh materials. When any general texture is set, one of
 * them goes to the first material only. Otherwise each indexesSpec entry picks a wall or roof
 * texture for its material slot, taken from the inspector list when that list is non-empty, else
 * loaded from a Resources subfolder.
 */
using System.Collections.Generic;
using UnityEngine;

public class HouseGeneric : MonoBehaviour
{
	public List<TextureTuple> indexesSpec;
	public List<Texture> wallTextures;
	public List<Texture> roofTextures;
	public List<Texture> generalTextures;

	protected int maxWalls = 4;
	protected int maxRoofs = 5;
	
	public void SetRandomTextures()
	{
		if(generalTextures.Count == 0)
		{
			foreach (TextureTuple ts in indexesSpec)
			{
				// The material slot comes from the spec entry; the texture can be null when the
				// resources count for that part is zero.
				GetComponent<MeshRenderer>().materials[ts.index].mainTexture = GetTextureByHousePart(ts.housePart);
			}
		}
		else
		{
			GetComponent<MeshRenderer>().materials[0].mainTexture = generalTextures[Random.Range(0, generalTextures.Count)];
		}
	}

	private Texture GetTextureByHousePart(HousePart housePart)
	{
		Texture tex = null;
		switch (housePart)
		{
			case HousePart.wall:
				tex = TryGetTextureFromList(wallTextures);
				if (tex == null)
					tex = TryGetTextureFromResources("Walls", maxWalls);
				break;
			case HousePart.roof:
				tex = TryGetTextureFromList(roofTextures);
				if (tex == null)
					tex = TryGetTextureFromResources("Roofs", maxRoofs);
				break;
		}
		return tex;
	}
	
	private Texture TryGetTextureFromList(List<Texture> texturesList)
	{
		Texture tex = null;
		if (texturesList.Count != 0)
		{
			tex = texturesList[Random.Range(0, texturesList.Count)];
		}
		return tex;
	}
	
	private Texture TryGetTextureFromResources(string resourcesFolder, int maxElements)
	{
		Texture tex = null;
		if (maxElements != 0)
		{
			// Random.Range with ints excludes the upper bound, so with maxWalls 4 this loads
			// texture1 to texture3.
			tex = Resources.Load("RandomTextures/" + resourcesFolder + "/texture" + Random.Range(1, maxElements)) as Texture;
		}
		else
		{
			Debug.LogError("error: not wall textures found");
		}
		return tex;
	}

	[System.Serializable]
	public class TextureTuple
	{
		public HousePart housePart;
		public int index;
	}
	
	public enum HousePart
	{
		wall,
		roof,
	}
}	
